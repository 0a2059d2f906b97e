/*
 * Drives the clothes-changing window. One shared instance is loaded from a prefab, reparented and
 * reset by Open. The player then picks a clothing category, browses that category's list, previews
 * items on the home-scene character model, and commits or removes them. Opening a category pushes
 * a back-history action and registers a home-return handler; closing the list undoes both and pops
 * the action, so these calls stay paired. The preview model changes freely while browsing, and
 * ReturnClothesModel restores it from the saved character data for the category last opened, while
 * Equip and Remove read the previewed outfit back from the model and save it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class SelectClothesWindow : MonoBehaviour
{
	[SerializeField] private Canvas clothesWindowCanvas;
	[SerializeField] private GameObject PositionList;
    [SerializeField] private CategoryObjectController categoryObjectController;
    [SerializeField] private SelectClothesList ClothesList;
	[SerializeField] private Button EquipButton;
	[SerializeField] private Button RemoveButton;
	/// <summary>
	/// Seconds to wait for the exit animations before hiding objects; each of the three open/close
	/// coroutines here waits this long.
	/// </summary>
	[SerializeField] private float closeTime = 0.3f;

    [SerializeField]
    private Animator categoryAnimator;
    [SerializeField]
    private Animator clothPannelAnimator;
    
    /// <summary>
    /// Character whose clothes are edited; set by Open and read by every preview, equip and remove
    /// step, so Open has to run before the list handlers are used.
    /// </summary>
    private IUserCharacterData nowSelectCharaData;
    /// <summary>
    /// Category last opened; ReturnClothesModel uses it to choose which slots to restore, and it
    /// keeps its old value after the list closes.
    /// </summary>
    private EClothesPosition nowSelectClothesPosition;

    /// <summary>
    /// Item currently highlighted in the list; Open clears it, and OnClickClothesList un-highlights
    /// the previous one before replacing it.
    /// </summary>
    private SelectClothesListNode nowSelectClothesNode;

    /// <summary>
    /// Creates the window from its prefab only on the first call and reuses the stored instance
    /// afterwards; if instantiation yields null it returns null without opening. Every successful
    /// call reparents when a parent is given, re-centres the local position and calls Open, so
    /// calling it again also resets the window to the category view.
    /// </summary>
    public static SelectClothesWindow GetInstance(Transform i_Parent, IUserCharacterData charaData)
    {
        if (m_Instance == null)
        {
            GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load("Prefabs/UI/OutGame/SelectClothesWindow") as GameObject;
            GameObject obj = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            if (obj == null)
            {
                return null;
            }

            m_Instance = obj.GetComponent<SelectClothesWindow>();
        }

        if(i_Parent != null)
        {
            m_Instance.gameObject.transform.parent = i_Parent;
        }
		m_Instance.gameObject.transform.localPosition = new Vector3 (0, 0, 0);

        m_Instance.Open(charaData);

        return m_Instance;
    }

    /// <summary>
    /// Shared instance reused by GetInstance across calls.
    /// </summary>
    private static SelectClothesWindow m_Instance = null;

    /// <summary>
    /// Resets the window to its first screen: category buttons visible, list and action buttons
    /// hidden, any highlighted item deselected. The character is stored last, and every later
    /// handler works on that character.
    /// </summary>
    public void Open(IUserCharacterData charaData)
    {
        if(clothesWindowCanvas != null)
        {
            // Binds the canvas to whichever camera is main at opening time.
            clothesWindowCanvas.worldCamera = Camera.main;
        }

        // チュートリアル更新必要
        CUITutorialAdventure cuiTutorialAdventure = CUITutorialAdventure.GetInstanceWithCheck(ETutorialFirstView.ClothesSelect, null, null);

        gameObject.SetActive(true);
        PositionList.SetActive(true);
        categoryObjectController.ShowAllObject();
        ClothesList.gameObject.SetActive(false);
        EquipButton.gameObject.SetActive(false);

        if (RemoveButton != null)
        {
            RemoveButton.gameObject.SetActive(false);
        }

        if(nowSelectClothesNode != null)
        {
            nowSelectClothesNode.IsSelecting(false);
            nowSelectClothesNode = null;
            // Also clears the list's own pickup marker so no row stays highlighted after
            // reopening.
            ClothesList.SelectNodePickUp(null);
        }
        nowSelectCharaData = charaData;
    }

    public void OnClickPositionButton(SelectClothesCategoryList node)
    {
        StartCoroutine(closePositionButtonCoroutine(node));
    }

    /// <summary>
    /// The list is shown before the wait so it appears while the categories animate out; only after
    /// closeTime are the category buttons hidden.
    /// </summary>
    private IEnumerator closePositionButtonCoroutine(SelectClothesCategoryList node)
    {
        ClothesList.gameObject.SetActive(true);

        nowSelectClothesPosition = node.ClothesPosition;

        // Hides the pressed category button itself; the paths back to the category view call
        // ShowAllObject.
        node.gameObject.SetActive(false);
        ClothesList.OpenClothesList(node.ClothesPosition, nowSelectCharaData, node.GetTextName(), node.gameObject.transform.position);

        yield return new WaitForSeconds(closeTime);

        //持ち物メニューを隠す
        PositionList.SetActive(false);

        // When present, the home-return button will run ReturnClothesModel, reverting the preview
        // when it is pressed.
        if(CUIFundagePanel.instance.HomeReturnButton != null)
        {
            CUIFundagePanel.instance.HomeReturnButton.RegisterReturnEvent(new UnityAction(ReturnClothesModel));
        }

        // Pushes an undo step that restores the category view, drops the return handler and
        // reverts the preview; OnClickCloseClothesListButtonCoroutine pops this same step, keeping
        // the history balanced across one open and one close.
        BackHistoryManager.Instance.AddAction(
            delegate
            {
                PositionList.SetActive(true);
                categoryObjectController.ShowAllObject();
                ClothesList.gameObject.SetActive(false);
                EquipButton.gameObject.SetActive(false);

                if(RemoveButton != null)
                {
                    RemoveButton.gameObject.SetActive(false);
                }

                if(CUIFundagePanel.instance.HomeReturnButton != null)
                {
                    CUIFundagePanel.instance.HomeReturnButton.RemoveAllReturnEvent();
                }

                ReturnClothesModel();
            }
            );

        yield break;
    }

    public void OnClickCloseClothesListButton()
    {
        StartCoroutine(OnClickCloseClothesListButtonCoroutine());
    }

    /// <summary>
    /// Reverses the category opening: the category view and animations start at once and the
    /// preview is reverted before the wait, while the list is hidden only after closeTime. The
    /// highlighted node is unmarked, but nowSelectClothesNode keeps its reference until the next
    /// selection or Open.
    /// </summary>
    private IEnumerator OnClickCloseClothesListButtonCoroutine()
    {
        //カテゴリーボタン表示
        PositionList.SetActive(true);
        categoryObjectController.ShowAllObject();
        
        categoryAnimator.Play(GameDef.ShowSubSceneAnimationName);
        clothPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);
        EquipButton.gameObject.SetActive(false);
        if (RemoveButton != null)
        {
            RemoveButton.gameObject.SetActive(false);
        }

        if(CUIFundagePanel.instance.HomeReturnButton != null)
        {
            CUIFundagePanel.instance.HomeReturnButton.RemoveAllReturnEvent();
        }
        if(nowSelectClothesNode != null)
        {
            nowSelectClothesNode.IsSelecting(false);
        }
        ReturnClothesModel();

        yield return new WaitForSeconds(closeTime);

        ClothesList.gameObject.SetActive(false);

        // Removes the undo step pushed when the list opened, so the back action does not run again
        // later.
        BackHistoryManager.Instance.PopAction();
    }

    public void OnClickClothesList(SelectClothesListNode node)
    {
        EquipButton.gameObject.SetActive(true);
        
        //いずれかのキャラが装着中の衣装
        bool IsEquiping = node.CacheData.EquipCharaDef != null;
        
        if (RemoveButton != null)
        {
            RemoveButton.gameObject.SetActive(false);
        }
        
        // Equip is offered only for items no character currently wears.
        EquipButton.gameObject.SetActive(!IsEquiping);

        // Remove is considered only for items someone wears, and requires that this character is
        // the wearer.
        if (IsEquiping && RemoveButton != null)
        {
            //このキャラが装着中の衣装
            bool OnEquiped = node.CacheData.EquipCharaDef.Id == nowSelectCharaData.CharacterId;
	        
            //トオシアキの顔アクセサリ外しを阻止
            bool IsOk = nowSelectCharaData.Def.CharaType == ECharacter.PC_Toshiaki && node.CacheData.Def.ClothesPosition == EClothesPosition.AccessoryFace;
	        
            //外すボタン判断
            bool IsRemove = OnEquiped && !IsOk;
            
            // Only head and face accessories can be removed here, and a face accessory cannot be
            // removed from the character type tested just above; every other worn item hides the
            // button.
            if (node.CacheData.Def.ClothesPosition == EClothesPosition.AccessoryFace || node.CacheData.Def.ClothesPosition == EClothesPosition.AccessoryHead)
            {
                RemoveButton.gameObject.SetActive(IsRemove);
            }
            else
			{
                RemoveButton.gameObject.SetActive(false);
			}
        }

		ClothesList.SelectNodePickUp (node);
        
        if(nowSelectClothesNode != null)
        {
            nowSelectClothesNode.IsSelecting(false);
        }

		nowSelectClothesNode = node;
		nowSelectClothesNode.IsSelecting (true);

        // The saved tops, not the previewed one, decides whether bottoms must be restored.
        IClothesDef topsDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(nowSelectCharaData.ClothesIdTops);

        // True when the chosen item is not full-body or an accessory (for example plain tops or
        // bottoms) while the saved tops is a full-body piece.
        bool needBottomsChange = node.CacheData.Def.ClothesPosition != EClothesPosition.TopsAndBottoms
                                 && node.CacheData.Def.ClothesPosition != EClothesPosition.AccessoryFace
                                 && node.CacheData.Def.ClothesPosition != EClothesPosition.AccessoryHead
                                 && node.CacheData.Def.ClothesPosition != EClothesPosition.AccessoryAll
                                 && topsDef.ClothesPosition == EClothesPosition.TopsAndBottoms;

        // Example: saved tops is full-body and the user picks bottoms, so the model gets preset
        // bottoms, then preset tops, then the chosen bottoms. Bottoms go before tops and the
        // chosen item is applied last so it overrides the presets.
        if(needBottomsChange)
        {
            // ズボン衣装を使わない装備なのに、上が全身ものだった場合はデフォルト服に戻してあげる
            ICharacterDef characterDef = HomeSceneManager.instance.CharacterController.currentCharacter.CharacterDef;
            
            HomeSceneManager.instance.CharacterController.changeCloth(characterDef.PresetClothesIdBottoms);
            HomeSceneManager.instance.CharacterController.changeCloth(characterDef.PresetClothesIdTops);
        }

		HomeSceneManager.instance.CharacterController.changeCloth(node.CacheData.Def.Id);
        // Refreshes the rows after the model changed.
        ClothesList.UpdateClothesList();
	}

	public void Close()
	{
		StartCoroutine(closeCoroutine());
	}

	/// <summary>
	/// Plays both exit animations and deactivates the whole window after closeTime; it neither
	/// reverts the preview nor pops the history.
	/// </summary>
	private IEnumerator closeCoroutine()
	{
        categoryAnimator.Play(GameDef.ExitSubSceneAnimationName);
        clothPannelAnimator.Play(GameDef.ExitSubSceneAnimationName);

        yield return new WaitForSeconds(closeTime);

        gameObject.SetActive (false);
	}

	/// <summary>
	/// Commits the whole outfit currently on the preview model, not just the selected item, to the
	/// character data, sends it, and reloads the list so wearer markers update.
	/// </summary>
	public void OnClickEquipButton()
	{
		CClothesSet newEquipClothes = HomeSceneManager.instance.CharacterController.getClothesSet();
        
        nowSelectCharaData.SetEquipClothes(newEquipClothes);

        nowSelectCharaData.SendClothesData(null, this);
        
		ClothesList.UpdateListFromUserData();

        EquipButton.gameObject.SetActive(false);

        if(nowSelectClothesNode != null)
        {
            nowSelectClothesNode.IsSelecting(false);
        }
    }
	/// <summary>
	/// Takes the previewed outfit, drops the selected item's slot from both the model and the set,
	/// then saves and sends it as Equip does. With no selected node, the previewed outfit is saved
	/// unchanged.
	/// </summary>
	public void OnClickRemoveButton()
	{
        CClothesSet newEquipClothes = HomeSceneManager.instance.CharacterController.getClothesSet();
        
        if (nowSelectClothesNode != null)
        {
            // The slot comes from the item's definition, looked up by its clothes id.
            IClothesDef removeTargetDef = CMonoSingleton<CResourceManager>.Instance.DB.GetClothesDef(nowSelectClothesNode.CacheData.ClothesId);

			HomeSceneManager.instance.CharacterController.currentCharacter.RemoveClothes(removeTargetDef.ClothesPosition);

            newEquipClothes.Remove(removeTargetDef.ClothesPosition);
            nowSelectClothesNode.IsSelecting(false);
        }

        nowSelectCharaData.SetEquipClothes(newEquipClothes);
        nowSelectCharaData.SendClothesData(null, this);
        
        ClothesList.UpdateListFromUserData();
        
        EquipButton.gameObject.SetActive(false);
        RemoveButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the preview back to the saved clothes for the category last opened; positions without a
    /// case leave the model as it is apart from the material refresh.
    /// </summary>
    private void ReturnClothesModel()
    {
        switch(nowSelectClothesPosition)
        {
            case EClothesPosition.AccessoryAll:
            {
                // An id of 0 means no saved accessory, so the slot is emptied instead of loaded.
                if(nowSelectCharaData.ClothesIdHead == 0)
                {
                    HomeSceneManager.instance.CharacterController.RemoveCharacterCloth(EClothesPosition.AccessoryHead);
                }
                else
                {
                    HomeSceneManager.instance.CharacterController.changeCloth(nowSelectCharaData.ClothesIdHead);
                }

                if(nowSelectCharaData.ClothesIdFace == 0)
                {
                    HomeSceneManager.instance.CharacterController.RemoveCharacterCloth(EClothesPosition.AccessoryFace);
                }
                else
                {
                    HomeSceneManager.instance.CharacterController.changeCloth(nowSelectCharaData.ClothesIdFace);
                }
            }

                break;
            case EClothesPosition.Tops:
            case EClothesPosition.Bottoms:
            case EClothesPosition.TopsAndBottoms:
            {
                // With no saved bottoms (id 0) the character's preset bottoms are worn; tops are
                // reapplied afterwards so they take precedence.
                if(nowSelectCharaData.ClothesIdBottoms == 0)
                {
                    HomeSceneManager.instance.CharacterController.changeCloth(nowSelectCharaData.Def.PresetClothesIdBottoms);
                }
                else
                {
                    HomeSceneManager.instance.CharacterController.changeCloth(nowSelectCharaData.ClothesIdBottoms);
                }
                HomeSceneManager.instance.CharacterController.changeCloth(nowSelectCharaData.ClothesIdTops);
            }
                break;
        }

        // Re-caches materials after the model change; this runs for every category, including ones
        // without a case.
        HomeSceneManager.instance.CharacterController.Transparent.cachMaterial();
    }
}
