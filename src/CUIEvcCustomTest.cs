/*
 * Builds and toggles the selection lists for characters, weapons and clothes, with one weapon list
 * for each weapon type. Awake wires the back buttons to hide their lists. Start fills each list
 * from the resource database, giving each item a def's id as its value, and forwards item clicks
 * to the callbacks that the game info sets through write-only properties. In Start, each list root
 * is switched on while its items are added and switched off afterwards.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// キャラクター・武器・着替え選択UI処理
/// </summary>
public class CUIEvcCustomTest : AUIScene
{

	/// <summary>
	/// This is null when s_Current is not a CUIEvcCustomTest.
	/// </summary>
	public static CUIEvcCustomTest Current{ get { return s_Current as CUIEvcCustomTest; } }

	/// <summary>キャラクター選択リスト</summary>
	[SerializeField]
	private GameObject			m_CharacterListRoot;

	[SerializeField]
	private CUIItemList_CharaAnimCheck		m_UICharacterList;

	/// <summary>武器選択リスト</summary>
	[SerializeField]
	private List<GameObject>	m_WeaponListRoot;

	[SerializeField]
	private List<CUIItemList_CharaAnimCheck>		m_UIWeaponList;

	/// <summary>着替え選択リスト</summary>
	[SerializeField]
	private GameObject			m_ClothesListRoot;

	[SerializeField]
	private CUIItemList_CharaAnimCheck		m_UIClothesList;

	[SerializeField]
	private Canvas					m_Canvas;

	[SerializeField]
	private RectTransform			m_CharaCtrlAreaRT;

	/// <summary>
	/// These three stay null until set through the properties below. While one is null, clicks on
	/// its list are ignored.
	/// </summary>
	System.Action<int>				m_OnCharacterItemClickCallback;

	System.Action<int>				m_OnWeaponItemClickCallback;

	System.Action<int>				m_OnClothesItemClickCallback;

	#region パブリック関数

	/// <summary>
	/// キャラクター選択リストの表示状態
	/// </summary>
	public bool IsCharacterListVisible
	{
		get{ return m_CharacterListRoot != null && m_CharacterListRoot.activeSelf; }
		set{ if ( m_CharacterListRoot != null ) m_CharacterListRoot.SetActive( value ); }
	}

	/// <summary>
	/// 武器選択リストの表示状態
	/// </summary>
	public bool IsWeaponListVisible( int index )
	{
		// Unlike setWeaponListVisible, this does not check for a null entry or an index out of
		// range.
		return m_WeaponListRoot[index].activeSelf;
	}

	/// <summary>
	/// Shows only the root at index and hides all the others. An index outside the list, such as
	/// -1, hides every root. Null entries are skipped.
	/// </summary>
	public void setWeaponListVisible( int index )
	{
		for ( int i = 0; i < m_WeaponListRoot.Count; i += 1 )
		{
			if ( m_WeaponListRoot[i] == null )
				continue;
			m_WeaponListRoot[i].SetActive(i == index);
		}
	}

	/// <summary>
	/// 着替え選択リストの表示状態
	/// </summary>
	public bool IsClothesListVisible
	{
		get{ return m_ClothesListRoot != null && m_ClothesListRoot.activeSelf; }
		set{ if ( m_ClothesListRoot != null ) m_ClothesListRoot.SetActive( value ); }
	}

	/// <summary>
	/// キャラクター選択リストアイテムをタッチしたときに呼ばれるコールバック
	/// </summary>
	/// <value>コールバック関数</value>
	public Action<int> OnCharacterItemClickCallback
	{
		set { m_OnCharacterItemClickCallback = value; }
	}

	/// <summary>
	/// 武器選択リストアイテムをタッチしたときに呼ばれるコールバック
	/// </summary>
	/// <value>コールバック関数</value>
	public Action<int> OnWeaponItemClickCallback
	{
		set { m_OnWeaponItemClickCallback = value; }
	}

	/// <summary>
	/// 着替え選択リストアイテムをタッチしたときに呼ばれるコールバック
	/// </summary>
	/// <value>コールバック関数</value>
	public Action<int> OnClothesItemClickCallback
	{
		set { m_OnClothesItemClickCallback = value; }
	}

	/// <summary>
	/// If the canvas or the area is missing, this returns true, so every screen point counts as
	/// inside. Otherwise the point is tested against the area using the canvas's world camera.
	/// </summary>
	public bool CheckCharacterControlArea( Vector2 i_vScreenPos )
	{
		if ( m_Canvas == null || m_CharaCtrlAreaRT == null )
		{
			return true;
		}

		return RectTransformUtility.RectangleContainsScreenPoint(
			m_CharaCtrlAreaRT, i_vScreenPos, m_Canvas.worldCamera );
	}

	#endregion


	#region Unity関数

	protected override void Awake()
	{
		base.Awake();

		// 戻るボタンの設定
		if ( m_UICharacterList != null )
		{
			m_UICharacterList.OnBackButtonClickCallback = () =>
			{
				IsCharacterListVisible = false;
			};
		}

		if (m_UIWeaponList != null)
		{
			for (int i = 0; i < m_UIWeaponList.Count; i += 1)
			{
				// Each weapon list's back button hides all weapon lists by passing -1.
				m_UIWeaponList[i].OnBackButtonClickCallback = () =>
				{
					setWeaponListVisible(-1);
				};
			}
		}

		// 戻るボタンの設定
		if ( m_UIClothesList != null )
		{
			m_UIClothesList.OnBackButtonClickCallback = () =>
			{
				IsClothesListVisible = false;
			};
		}
	}
    #endregion

	#region Unity関数

	// Use this for initialization
	protected virtual void Start ()
	{
		// The root is switched on here and switched off again once the list has been filled.
		IsCharacterListVisible = true;

		// キャラクター選択リストの初期化
		if ( m_UICharacterList != null )
		{
			m_UICharacterList.OnItemClickCallback = ( item ) =>
			{
				if( m_OnCharacterItemClickCallback != null )
				{
					var uiListItem = item as CUIListItem_CharaAnimCheck;

					// ItemValue holds the def id passed to SetupContent below, so the handler
					// receives a character id.
					m_OnCharacterItemClickCallback.Invoke( uiListItem.ItemValue );
				}
			};


			CMonoSingleton<CResourceManager>.Instance.DB.ForEachCharacterDef( ( ICharacterDef def ) =>
			{
				var item = m_UICharacterList.AddNewListItem();

				var uiListItem = item as CUIListItem_CharaAnimCheck;

				// Each character def adds one item labelled "FirstName LastName" with the def's id
				// as its value.
				uiListItem.SetupContent( def.FirstName + " " + def.LastName, def.Id );

				return true;
			} );
		}

		// 武装の初期化
		for (int i = 0; i < m_WeaponListRoot.Count; i += 1)
		{
			// Every weapon root is switched on before filling, with no null check, and all are
			// hidden again by setWeaponListVisible(-1).
			m_WeaponListRoot[i].SetActive(true);
		}

		IsCharacterListVisible = false;

		for (int j = 0; j < m_UIWeaponList.Count; j += 1)
		{
			if (m_UIWeaponList[j] == null )
				continue;

			m_UIWeaponList[j].OnItemClickCallback = ( item ) =>
			{
				if( m_OnWeaponItemClickCallback != null )
				{
					var uiListItem = item as CUIListItem_CharaAnimCheck;

					m_OnWeaponItemClickCallback.Invoke( uiListItem.ItemValue );
				}
			};

			// A copy of j is taken because a for-loop variable is shared by all iterations.
			// Without the copy, a lambda run later would see the loop's final value.
			int currentIndex = j;
			CMonoSingleton<CResourceManager>.Instance.DB.ForEachWeaponDef((IWeaponDef def) =>
			{
				// Defs of type Unknown and Etc are skipped. List j takes only defs whose type
				// equals (EWeaponType)j + 1, so list 0 gets the type whose value is 1.
				if (def.WeaponType == EWeaponType.Unknown || def.WeaponType == EWeaponType.Etc)
					return true;

				if (def.WeaponType != (EWeaponType)currentIndex + 1)
					return true;

				var item = m_UIWeaponList[currentIndex].AddNewListItem();

				var uiListItem = item as CUIListItem_CharaAnimCheck;

				uiListItem.SetupContent(def.Name, def.Id);
			
				return true;
			});
		}

		setWeaponListVisible(-1);

		// The clothes root follows the same pattern: switched on before filling and off at the end
		// of Start.
		IsClothesListVisible = true;

		// 着替え選択リストの初期化
		if ( m_UIClothesList != null )
		{
			m_UIClothesList.OnItemClickCallback = ( item ) =>
			{
				if( m_OnClothesItemClickCallback != null )
				{
					var uiListItem = item as CUIListItem_CharaAnimCheck;

					m_OnClothesItemClickCallback.Invoke( uiListItem.ItemValue );
				}
			};

			CMonoSingleton<CResourceManager>.Instance.DB.ForEachClothesDef( ( IClothesDef def ) =>
			{
				// Every clothes def is added with no filtering, labelled with its name and valued
				// with its id.
				var item = m_UIClothesList.AddNewListItem();

				var uiListItem = item as CUIListItem_CharaAnimCheck;

				uiListItem.SetupContent( def.Name, def.Id );

				return true;
			} );
		}

		IsClothesListVisible = false;
	}

	/// <summary>
	/// 破棄処理
	/// </summary>
	protected override void OnDestroy()
	{
		// Only the base cleanup runs. The callbacks stored on this object are not cleared.
		base.OnDestroy();
    }

    #endregion

}
