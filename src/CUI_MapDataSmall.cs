/*
 * Shows a compact summary of a base map: its name, effect text, preview image and a list of placed
 * objects with counts. Set stores the definition, fills the texts, then loads and sorts the
 * placement list. Start clears the init flag and calls Init, which shows dashes when no map is set
 * and writes the object list. Set rewrites the list only once the flag is set, so a Set before
 * Start gets its list written by Init. The list goes into a left/right text pair, or into an array
 * of texts when either of the pair is unassigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// マップデータのエディタ用スモールUI
/// </summary>
public class CUI_MapDataSmall : CMonoBehaviour
{
	[SerializeField] private Image m_Image;                          // マップ画像
	[SerializeField] private Text m_MapName;                         // マップ名
	[SerializeField] private Text m_MapEffect;                       // マップ効果
	[SerializeField] private Text m_ObjListText_Left;                // オブジェクトのリスト ※ 左用
	[SerializeField] private Text m_ObjListText_Right;               // オブジェクトのリスト ※ 右用
	[SerializeField] private Text[] m_ObjListTexts;                  // オブジェクトのリスト ※ ２つ以上ある場合は、こっちを使用
	protected List<CUserMapInfo.SBasemapPlaceData> m_DataList = new List<CUserMapInfo.SBasemapPlaceData>();  // マップ配置リスト
	private IBaseMapDef m_BaseMapDef;                                // マップ定義
	private bool        m_InitEndFlag;                               // 初期化フラグ

	private CSaveDataManager SaveMan { get { return CMonoSingleton<CSaveDataManager>.Instance; } }
	private CResourceManager ResMan { get { return CMonoSingleton<CResourceManager>.Instance; } }

	/// <summary>
	/// 画像の設定
	/// </summary>
	/// <param name="i_IconPath"></param>
	public void SetImage(string i_IconPath)
	{
		// The image component is optional; when present, the sprite is set asynchronously.
		if (m_Image) { CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(i_IconPath, m_Image); }
	}

	/// <summary>
	/// 指定したマップ情報の設定
	/// </summary>
	public void Init()
	{
		// Without a definition the placement list is emptied, so the object texts end up blank.
		if (GetDef() == null)
		{
			if (m_MapName)
			{
				m_MapName.text = "---";
			}

			if (m_MapEffect)
			{
				m_MapEffect.text = "---";
			}

			m_DataList.Clear();
		}

		SetObjectListText();

		m_InitEndFlag = true;
	}

	/// <summary>
	/// マップ定義の取得
	/// </summary>
	/// <returns></returns>
	public IBaseMapDef GetDef()
	{
		return m_BaseMapDef;
	}

	/// <summary>
	/// マップ情報をセットする
	/// </summary>
	/// <param name="i_BaseMapDef"></param>
	public void Set(IBaseMapDef i_BaseMapDef)
	{
		m_BaseMapDef = i_BaseMapDef;

		if (m_MapName)
		{
			m_MapName.text = i_BaseMapDef.Name;
		}

		if (m_MapEffect)
		{
			m_MapEffect.text = CUI_MapDataWindow.GetMapEffectStr(i_BaseMapDef);
		}

		// 画像設定
		SetImage(i_BaseMapDef.PreviewTextureResPath);

		m_DataList.Clear();
		// The list returned by CUserMapInfo replaces the current one, so GetScrollItemData and
		// GetNowScrollDataCount read the new list.
		m_DataList = CUserMapInfo.GetBasemapPlaceDataList(i_BaseMapDef.Id);

		// オブジェクトのソート
		m_DataList.Sort((a, b) =>
		{
			// Sorts by field object type descending, then by id ascending. For example, ids 7 and
			// 3 of equal type are ordered 3 then 7.
			IFieldObjectDef typeA = ResMan.DB.GetFieldObjectDef(a.id);
			IFieldObjectDef typeB = ResMan.DB.GetFieldObjectDef(b.id);
			// Staticオブジェクトを上に、 Idの少ないものも上に
			return typeA.FieldObjType != typeB.FieldObjType ? typeB.FieldObjType - typeA.FieldObjType : typeA.Id - typeB.Id;
		});

		if (m_InitEndFlag) { SetObjectListText(); }
	}

	/// <summary>
	/// オブジェクトのリスト設定
	/// </summary>
	protected virtual void SetObjectListText()
	{
		// Text_Left, Text_Right に格納
		if (m_ObjListText_Left == null || m_ObjListText_Right == null)
		{
			// インスペクターの「m_ObjListTexts」にデータが格納されているかを調べる
			if (m_ObjListTexts == null || m_ObjListTexts.Length == 0)
			{
				return;
			}

			// リセットしておく
			foreach (var objText in m_ObjListTexts) { objText.text = string.Empty; }

			// Each text receives one entry in order, and entries beyond the array length are
			// dropped.
			for (int i = 0; i < m_DataList.Count; ++i)
			{
				if (i >= m_ObjListTexts.Length)
				{
					break;
				}

				var data = m_DataList[i];
				IFieldObjectDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(data.id);
				m_ObjListTexts[i].text += string.Format("・{0}ｘ{1}\r\n", def.Name, data.count);
			}

			return;
		}

		m_ObjListText_Left.text = m_ObjListText_Right.text = string.Empty;

		int count = 0;
		foreach (var data in m_DataList)
		{
			// Entries alternate between columns, with even positions going left and odd positions
			// right. For example, five entries give three left and two right.
			Text textComp = count % 2 == 0 ? m_ObjListText_Left : m_ObjListText_Right;

			var def = CMonoSingleton<CResourceManager>.Instance.DB.GetFieldObjectDef(data.id);
			textComp.text += string.Format("・{0}ｘ{1}\r\n", def.Name, data.count);

			count++;
		}
	}

	/// <summary>
	/// スクロールNo指定でデータ取得
	/// </summary>
	/// <param name="index">インデックス</param>
	/// <returns></returns>
	public CUserMapInfo.SBasemapPlaceData GetScrollItemData(int index)
	{
		// The index must be between 0 and the count minus one, or the List indexer throws.
		return m_DataList[index];
	}

	/// <summary>
	/// 現在スクロールデータのカウント取得
	/// </summary>
	/// <returns>データ数</returns>
	public int GetNowScrollDataCount()
	{
		return m_DataList.Count;
	}

	/// <summary>
	/// 始動時
	/// </summary>
	protected virtual void Start()
	{
		m_InitEndFlag = false;

		Init();
	}
}
