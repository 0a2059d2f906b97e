/*
 * Runs the shop screen. The category tabs decide which product list is visible, and a tap on any
 * list starts BuyCoroutine for that product. The coroutine picks a payment method and checks
 * funds, then asks for confirmation before deducting money and granting each of the product's
 * elements by type. It then saves the user data asynchronously behind a message window and plays a
 * purchase sound. A negative price marks that currency as unavailable and zero means free.
 * windowResult carries the chosen method through every stage: 0 is cancel, 2 is real money, 3 is
 * game money.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// ショップUIクラス
/// </summary>
public class CUIShop : MonoBehaviour
{
  [SerializeField]
  private CUIItemCategoryTabs m_UICatTabs = null;
  [SerializeField]
  private CUIItemList_ShopCharacter m_UIList_Chara = null;
  [SerializeField]
  private CUIItemList_ShopWeapon m_UIList_Weapon = null;
  [SerializeField]
  private CUIItemList_ShopClothes m_UIList_Clothes = null;
  [SerializeField]
  private CUIItemList_ShopFieldObj m_UIList_FieldObj = null;
  [SerializeField]
  private CUIItemList_ShopMaterial m_UIList_Material = null;
  [SerializeField]
  private CUIItemList_ShopBoostItem m_UIList_BoostItem = null;
  [SerializeField]
  private CUIItemList_ShopExpantion m_UIList_Expantion = null;
  [SerializeField]
  private CUIShopBuyWin m_UIBuyWin = null;
  [SerializeField]
  private CUICmnMessageWin m_UIConfWin = null;
  [SerializeField]
  private CUICmnMessageWin m_UICmnMsgWin = null;
  [SerializeField]
  private CColorSet m_ColorSet = null;


  // ===============================================================
  // リスト遷移


  /// <summary>
  /// カテゴリ選択タブが押された時に呼ばれます。
  /// </summary>
  /// <param name="i_eTab">ユーザーが選択したタブ</param>
  private void OnCategoryTabClick(CUIItemCategoryTabs.ETab i_eTab)
  {
    // Exactly one list is visible after a tab click. The Campaing tab shows the character list,
    // and that tab is hidden in Awake.
    m_UIList_Chara.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.Campaing);
    m_UIList_Weapon.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.Weapon);
    m_UIList_Clothes.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.Clothes);
    m_UIList_FieldObj.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.FieldObject);
    m_UIList_Material.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.Material);
    m_UIList_BoostItem.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.BoostItem);
    m_UIList_Expantion.IsVisible = (i_eTab == CUIItemCategoryTabs.ETab.Expantion);
  }


  /// <summary>
  /// 商品購入コルーチン
  /// </summary>
  /// <param name="i_ItemDef">商品定義データ</param>
  /// <returns></returns>
  private IEnumerator BuyCoroutine(IShopItemDef i_ItemDef)
  {

    // 支払選択ウィンドウ（２択）
    // ---------------------------------------------------------------
    int windowResult;
    string textMessage0 = string.Empty;
    string textMessage1 = string.Empty;
    // A value below zero means the product cannot be bought with that currency.
    int priceRMoney = i_ItemDef.CellingPriceRMoney;
    int priceGMoney = i_ItemDef.CellingPriceGMoney;


    // Inside this branch both prices are zero or more, so the price text always lists both. For
    // example, RMoney 0 and GMoney 500 give "【価格】リアルマネー：無料 ｜ ゲームマネー500".
    if ((0 <= priceRMoney) && (0 <= priceGMoney))
    {
      textMessage0 = "「" + i_ItemDef.Name + "」を購入します。\n購入方法を選択してください。";

      textMessage1 = "【価格】";
      if (0 <= priceRMoney)
      {
        textMessage1 += "リアルマネー：";
        if (priceRMoney == 0)
        {
          textMessage1 += "無料";
        }
        else
        {
          textMessage1 += priceRMoney.ToString();
        }
        if (0 <= priceGMoney)
        {
          textMessage1 += " ｜ ";
        }
      }
      if (0 <= priceGMoney)
      {
        textMessage1 += "ゲームマネー";
        if (priceGMoney == 0)
        {
          textMessage1 += "無料";
        }
        else
        {
          textMessage1 += priceGMoney.ToString();
        }
      }

      m_UIBuyWin.IsVisible = true;
      // The price line is colour-tagged only when a colour set is assigned.
      m_UIBuyWin.SetMessageText(0, textMessage0 + "\n\n" + ((m_ColorSet == null) ? textMessage1 : m_ColorSet.GetColorTag("PriceText", textMessage1)));
      m_UIBuyWin.RMoneyButtonState = (0 <= priceRMoney);
      m_UIBuyWin.GMoneyButtonState = (0 <= priceGMoney);
      m_UIBuyWin.CancelButtonState = true;
      m_UIBuyWin.OnButtonClickCallback = (int buttonId) =>
      {
        m_UIBuyWin.Close(() =>
        {
          // Button 0 maps to real money (2) and button 1 to game money (3). Any other button
          // cancels with 0.
          switch (buttonId)
          {
            case 0:
              windowResult = 2;
              break;
            case 1:
              windowResult = 3;
              break;
            default:
              windowResult = 0;
              break;
          }
          m_UIBuyWin.IsVisible = false;
        });
      };
      // The result is reset before opening; the close callback sets it only after a button is
      // pressed, and the loop waits until the window has closed.
      windowResult = 0;
      m_UIBuyWin.Open();
      while (m_UIBuyWin.WindowState != AUIMessageWin.EWindowState.Closed)
      {
        yield return null;
      }
    }
    else if (0 <= priceRMoney)
    {
      // リアマネーが購入方法として設定されている時は、無条件リアマネ支払
      windowResult = 2;
    }
    else if (0 <= priceGMoney)
    {
      // ゲームマネーが購入方法として設定されている時は、無条件モンメ支払
      windowResult = 3;
    }
    else
    {
      // どちらでも購入できない設定なので、商品自体がC3のみの販売だと推定できる
      windowResult = 0;
    }

    // ユーザーが「戻る」ボタンを押している場合は
    // ここで購入処理を終了する (処理無し)
    if (windowResult == 0)
    {
      // Also reached when both prices are negative, so such products are never bought through this
      // coroutine.
      yield break;
    }


    // 購入資金エラーチェック
    // ---------------------------------------------------------------
    CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;

    textMessage0 = string.Empty;
    textMessage1 = string.Empty;

    // Only the balance of the chosen currency is checked.
    if ((windowResult == 2) && (userData.RMoney < priceRMoney))
    {
      textMessage0 = "リアルマネーが足りません。";
      textMessage1 = "価格：" + priceRMoney.ToString() + " ｜ 所持Gold：" + userData.RMoney.ToString();
    }
    else if ((windowResult == 3) && (userData.GMoney < priceGMoney))
    {
      textMessage0 = "ゲームマネーが足りません。";
      textMessage1 = "価格：" + priceGMoney.ToString() + " ｜ 所持Medal：" + userData.GMoney.ToString();
    }
    if (!string.IsNullOrEmpty(textMessage0))
    {
      m_UIConfWin.IsVisible = true;
      m_UIConfWin.SetMessageText(0, textMessage0 + "\n\n" + m_ColorSet.GetColorTag("PriceText", textMessage1));
      m_UIConfWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
      m_UIConfWin.OnButtonClickCallback = (int buttonId) =>
      {
        m_UIConfWin.Close(() =>
        {
          m_UIConfWin.IsVisible = false;
        });
      };
      m_UIConfWin.Open();
      while (m_UIConfWin.WindowState != CUICmnMessageWin.EWindowState.Closed)
      {
        yield return null;
      }

      // 資金が足りないので、ここで購入処理を終了する
      yield break;
    }


    // 購入前勧告
    // ---------------------------------------------------------------
    textMessage0 = string.Empty;
    textMessage1 = string.Empty;

    if (windowResult == 2)
    {
      var userRMoneyBase = (uint)priceRMoney;
      var aftreUserRMoney = userData.RMoney;
      // The balance after purchase is clamped at zero for display. For example, price 300 and
      // balance 1000 give "1000 から 700".
      var aftreUserRMoneyNum = (userRMoneyBase > aftreUserRMoney) ? 0 : (aftreUserRMoney - userRMoneyBase);

      textMessage0 = "リアルマネーで「" + i_ItemDef.Name + "」を購入します。\nよろしいですか？";
      textMessage1 = "所持Goldが " + aftreUserRMoney.ToString() + " から " + (aftreUserRMoneyNum).ToString("0") + " になります。";
    }
    else if (windowResult == 3)
    {
      var aftreUserGMoneyBase = (uint)priceGMoney;
      var userGMoneyBase = userData.GMoney;
      var aftreUserGMoneyNum = (aftreUserGMoneyBase > userGMoneyBase) ? 0 : (userGMoneyBase - aftreUserGMoneyBase);

      textMessage0 = "ゲームマネーで「" + i_ItemDef.Name + "」を購入します。\nよろしいですか？";
      textMessage1 = "所持Medalが " + userGMoneyBase.ToString() + " から " + (aftreUserGMoneyNum).ToString("0") + " になります。";
    }

    if (!string.IsNullOrEmpty(textMessage0))
    {
      // result becomes 1 only for button 0. It is reset to 0 before opening, so any other way out
      // of the window counts as declining.
      int result;

      m_UIConfWin.IsVisible = true;
      m_UIConfWin.SetMessageText(0, textMessage0 + "\n\n" + m_ColorSet.GetColorTag("PriceText", textMessage1));
      m_UIConfWin.ButtonSet = CUICmnMessageWin.EButtonSet.OkCancel;
      m_UIConfWin.OnButtonClickCallback = (int buttonId) =>
      {
        m_UIConfWin.Close(() =>
        {
          switch (buttonId)
          {
            case 0:
              result = 1;
              break;
            default:
              result = 0;
              break;
          }
          m_UIConfWin.IsVisible = false;
        });
      };
      result = 0;
      m_UIConfWin.Open();
      while (m_UIConfWin.WindowState != CUICmnMessageWin.EWindowState.Closed)
      {
        yield return null;
      }

      // ユーザーが「添加しない」を選択した場合は、ここで購入処理を終了する
      if (result == 0)
      {
        yield break;
      }
    }


    // 購入処理
    // ---------------------------------------------------------------
    if (windowResult == 2)
    {
      // リアルマネーから差し引き
      var priceRMoneyUint = (uint)priceRMoney;
      // Gift money is spent first and the shortfall comes from bought money. For example, gift
      // 100, bought 500 and price 300 leave a difference of −200 after the int cast. Gift then
      // becomes 0 and bought money becomes 500 − 200 = 300.
      if (priceRMoneyUint <= userData.RMoney)
      {
        // 減算しても、ギフトが0になるとは限らない。
        int result = (int)(userData.RGiftMoney-priceRMoneyUint);
        if( result < 0 ) {
          userData.RGiftMoney = 0;
          result *= -1;
          userData.RBuyMoney = userData.RBuyMoney - (uint)result ;    // リアルマネー
        } else {
          userData.RGiftMoney = (uint)result;
        }
      }
      else
      {
        // This path runs only if the balance is now below the price, and it zeroes both balances
        // instead of going negative.
        userData.RGiftMoney = 0;
        userData.RBuyMoney = 0;     // リアルマネー
      }
    }
    else if (windowResult == 3)
    {
      // ゲームマネーから差し引き
      var priceGMoneyUint = (uint)priceGMoney;
      if (priceGMoneyUint <= userData.GMoney)
      {
        // Game money has a single balance, so it is reduced directly.
        userData.GMoney -= priceGMoneyUint;     // ゲームマネー
      }
      else
      {
        userData.GMoney = 0;                    // ゲームマネー
      }
    }

    // アイテムを獲得
    for (int ii = 0; ii < i_ItemDef.ElementCount; ++ii)
    {
      IShopItemElement element = i_ItemDef.GetElement(ii);
      EShopItemType itemType = element.ItemType;

      switch (itemType)
      {
        case EShopItemType.Weapon:
          // Adds Count separate weapon records, each carrying only the weapon id.
          for (int jj = 0; jj < element.Count; ++jj)
          {
            CUserWeaponData newWeapon = new CUserWeaponData();
            newWeapon.weaponId = element.ItemId;
            userData.SetWeaponData(newWeapon, false);
          }
          break;

        case EShopItemType.BaseMap:
          for (int jj = 0; jj < element.Count; ++jj)
          {
            // An owned map adds nothing. The break leaves only this inner loop, so the remaining
            // elements are still granted.
            IUserBaseMapData userBaseMapData = userData.GetBaseMapData(element.ItemId);
            if (userBaseMapData != null)
            {
              // ユーザーデータに保存されていない拠点マップは、売り切れとして処理しない
              // ユーザーデータに保存されている拠点マップなら、売り切れとして処理して、ループをbreakする
              break;
            }

            // 拠点マップを保存
            CUserBaseMapData newBaseMapData = new CUserBaseMapData();
            newBaseMapData.baseMapId = element.ItemId;
            userData.SetBaseMapData(newBaseMapData);
          }
          break;

        case EShopItemType.Clothes:
          {
            // The existing record is copied and Count is added to it, so owned clothes accumulate
            // rather than being replaced.
            CUserClothesData clothes = new CUserClothesData(userData.GetClothesData(element.ItemId));
            clothes.clothesId = element.ItemId;

            clothes.count += element.Count;

            userData.SetClothesData(clothes);
          }
          break;

        case EShopItemType.BoostItem:
          {
            // Boost items stack the same way as clothes, by adding Count to the copied record.
            CUserBoostItemData boostItem = new CUserBoostItemData(userData.GetBoostItemData(element.ItemId));
            boostItem.boostItemId = element.ItemId;
            boostItem.count += element.Count;
            userData.SetBoostItemData(boostItem);
          }
          break;

        case EShopItemType.LimitIncreaser:
          for (int jj = 0; jj < element.Count; ++jj)
          {
            ILimitIncreaserDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetLimitIncreaserDef(element.ItemId);
            // The limit increaser definition is looked up and applied once per unit of Count.
            userData.ApplyLimitIncreaser(def);
          }
          break;

        case EShopItemType.ChatMessage:
          for (int jj = 0; jj < element.Count; ++jj)
          {
            IUserChatMessageData userChatMessageData = userData.GetChatMessageData(element.ItemId);
            // An already-unlocked message is left as it is, and only this inner loop stops.
            if (userChatMessageData != null)
            {
              // 解放済みのチャットメッセージを解放しない
              break;
            }

            // チャットメッセージ解放データを保存
            CUserChatMessageData newChatMessageData = new CUserChatMessageData();
            newChatMessageData.chatMessageId = element.ItemId;
            userData.SetChatMessageData(newChatMessageData);
          }
          break;

      }
    }


    // ローカル保存（いわゆる正常系）
    // ---------------------------------------------------------------
    CUserData.EDBResult eSaveResult = CUserData.EDBResult.FailedUnknown;

    m_UICmnMsgWin.IsVisible = true;
    m_UICmnMsgWin.SetMessageText(0, "保存中・・・");
    m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.None;
    m_UICmnMsgWin.OnButtonClickCallback = (int buttonId) =>
    {
      m_UICmnMsgWin.Close(() =>
      {
        m_UICmnMsgWin.IsVisible = false;
      });
    };
    // The open callback starts the save. The predicate keeps the window open until the save
    // manager stops processing.
    m_UICmnMsgWin.Open(() =>
    {
      // ローカル保存を開始
      CMonoSingleton<CSaveDataManager>.Instance.SaveUserDataAsync((CUserData.EDBResult eResult) =>
      {
        eSaveResult = eResult;
      });
    }, -1.0f, () =>
    {
      // ローカルの保存が完了するまでウィンドウを閉じない
      return (!CMonoSingleton<CSaveDataManager>.Instance.IsUserDataProcessing);
    });
    while (m_UICmnMsgWin.WindowState != CUICmnMessageWin.EWindowState.Closed)
    {
      yield return null;
    }

    // コード詐称などが疑われる場合
    if (CUserData.IsFailed(eSaveResult))
    {
      m_UICmnMsgWin.IsVisible = true;
      m_UICmnMsgWin.SetMessageText(0, "保存に失敗しました。");
      m_UICmnMsgWin.ButtonSet = CUICmnMessageWin.EButtonSet.Ok;
      m_UICmnMsgWin.OnButtonClickCallback = (int buttonId) =>
      {
        m_UICmnMsgWin.Close(() =>
        {
          m_UICmnMsgWin.IsVisible = false;
        });
      };
      m_UICmnMsgWin.Open();
      while (m_UICmnMsgWin.WindowState != CUICmnMessageWin.EWindowState.Closed)
      {
        yield return null;
      }
    }


    // The sound plays and the list refresh runs even after a failed save, once its dialog has been
    // closed.
    CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Buy);

    if (i_ItemDef.GetElement(EShopItemType.BoostItem) != null)
    {
      // The boost list is rebuilt only when the bought product contains a boost element.
      m_UIList_BoostItem.SetupList();
    }
  }


  /// <summary>
  /// 商品がタップされた時に呼ばれます。
  /// </summary>
  private void OnListItemClick(IShopItemDef i_ItemDef)
  {
    // 購入手順・資金確認２点・購入完了処理は長いので、それ専用のコルーチンへ渡す
    StartCoroutine(BuyCoroutine(i_ItemDef));
  }


  // ===============================================================
  // MonoBehaviour メソッド


  protected virtual void Awake()
  {
    // カテゴリ一覧
    m_UICatTabs.OnTabClickCallback = OnCategoryTabClick;
    // With this tab hidden, the character list is shown only if that tab is selected some other
    // way.
    m_UICatTabs.SetTabVisible(CUIItemCategoryTabs.ETab.Campaing, false);

    // 商品一覧：クリック・タップリスナーの設定
    m_UIList_Chara.OnItemClickCallback = OnListItemClick;
    m_UIList_Weapon.OnItemClickCallback = OnListItemClick;
    m_UIList_Clothes.OnItemClickCallback = OnListItemClick;
    m_UIList_FieldObj.OnItemClickCallback = OnListItemClick;
    m_UIList_Material.OnItemClickCallback = OnListItemClick;
    m_UIList_BoostItem.OnItemClickCallback = OnListItemClick;
    m_UIList_Expantion.OnItemClickCallback = OnListItemClick;
  }

  protected virtual void Start()
  {
    // 商品一覧：武器リストを初期化
    m_UICatTabs.SelectTab(CUIItemCategoryTabs.ETab.Weapon, true);

    // ウィンドウを非アクティブに
    m_UIBuyWin.IsVisible = false;
    // All three dialogs start hidden and are made visible only while one of the purchase steps
    // uses them.
    m_UIConfWin.IsVisible = false;
    m_UICmnMsgWin.IsVisible = false;
  }


}
