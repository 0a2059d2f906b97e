/*
 * Drives the on/off look of one tab button. Init searches the button's Image and Text components
 * by object name and keeps the first match for the on image, the off image, the label and the
 * corner tab image. Set then toggles the two images and recolors the label and the corner image.
 * Init must run before Set, since Set uses all four references.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// ItemListの OnOffSwitch をコントロールするもの.
/// </summary>
public class CUIItemList_ButtonOnOffController
{
    /******************/
    /* private enum. */
    /******************/
    private enum SET_COLOR_TYPE
    {
        SUB_IMAGE = 0,
        TEXT = 1
    }





    /*********************/
    /* public methods. */
    /*********************/


    /// <summary>
    /// 指定ボタンの OnOffスイッチをセットアップ.
    /// </summary>
    public void Init(Button button)
    {
        // Button の子のゲームオブジェクト探して , Image 系のみを取得.
        Image[] imaeGaObjs = button.gameObject.GetComponentsInChildren<Image>();

        // On / Off の
        foreach (Image imGafOj in imaeGaObjs)
        {
            // GetComponentsInChildren includes the button's own object and by default skips
            // inactive objects, so an On or Off child that is inactive when Init runs is not
            // found; only the first name match in search order is kept.
            if (imGafOj.name ==  this.ON_IMAGE_GAME_OBJ_NAME)
            {
                m_on = imGafOj;
                break;
            }
        }
        foreach (Image imGafOj in imaeGaObjs)
        {
            if (imGafOj.name == this.OFF_IMAGE_GAME_OBJ_NAME)
            {
                m_off = imGafOj;
                break;
            }
        }

        // Button の子のゲームオブジェクト探して , Text関係のみを取得.
        Text[] textGaObjs = button.gameObject.GetComponentsInChildren<Text>();

        // テキスト
        foreach(Text imGafOj in textGaObjs)
        {
            if (imGafOj.name == this.TEXT_GAME_OBJ_NAME)
            {
                m_text = imGafOj;
                break;
            }
        }

        // 左上の選択したことがわかるImage(タブのような) を操作して変更できるようにする
        foreach (Image imGafOj in imaeGaObjs)
        {
            if (imGafOj.name == this.SUB_IMAGE_GAME_OBJ_NAME)
            {
                m_im_tab = imGafOj;
                break;
            }
        }



        // エラーチェック.
        if (m_on == null)
        {
            // A missing image is only logged; Init still returns normally and leaves that field
            // null.
            Debug.LogError("ON用のImageオブジェクト、" + ON_IMAGE_GAME_OBJ_NAME + " が、" +button.name + "のChildで見つかりませんでした");
        }
        if (m_off == null)
        {
            Debug.LogError( "OFF用Imageオブジェクト、" + OFF_IMAGE_GAME_OBJ_NAME + " が、"+ button.name + "のChildで見つかりませんでした");
        }
    }



    /// <summary>
    /// アクティブにするか設定する
    /// </summary>
    public void Set(bool activeFlag)
    {
        // アクティブ情報 On
        m_on.gameObject.SetActive(activeFlag);

        // アクティブ情報 Off
        m_off.gameObject.SetActive(!activeFlag);

        // テキストの色.
        int index = (int)SET_COLOR_TYPE.TEXT;
        // The color arrays are indexed by SET_COLOR_TYPE, so TEXT (1) picks the second entry: an
        // active label is opaque white and an inactive one is grey at 113/255 per channel.
        m_text.color = (activeFlag ? m_textActiveColor[index] : m_textUnActiveColor[index]);

        // 選択したときの左上のタブの色.
        index = (int)SET_COLOR_TYPE.SUB_IMAGE;
        // SUB_IMAGE (0) picks the first entry: active gives white at alpha 190/255, inactive gives
        // a fully opaque grey at 150/255.
        m_im_tab.color = (activeFlag ? m_textActiveColor[index] : m_textUnActiveColor[index]);
    }



    /**************/
    /* variables. */
    /**************/
    // On / Off
    Image m_on;     // アクティブ時Image
    Image m_off;    // 非アクティブ時Image

    // テキスト
    Text m_text;    // テキスト操作.
    
    // 左上 タブ
    Image m_im_tab;

    // ON用Image名
    readonly string ON_IMAGE_GAME_OBJ_NAME = "On";

    // OFF用Image名
    readonly string OFF_IMAGE_GAME_OBJ_NAME = "Off";

    // 子のTextオブジェクトの名前.
    string TEXT_GAME_OBJ_NAME = "Text";

    // 子のSub Image用のオブジェクトの名前.
    string SUB_IMAGE_GAME_OBJ_NAME = "im_tab";

    // 文字色.
    Color[] m_textActiveColor = new Color[] {
        new Color( 1.0f , 1.0f , 1.0f , 190.0f / 255.0f ),  // SUB_IMAGE 用.
        new Color( 1.0f , 1.0f , 1.0f , 1.0f )      // TEXT 用.
    };
    /// <summary>
    /// Both arrays must keep the SUB_IMAGE entry first and the TEXT entry second to match the enum
    /// values that Set uses as indexes.
    /// </summary>
    Color[] m_textUnActiveColor = new Color[] {
        new Color(150.0f / 255.0f, 150.0f / 255.0f, 150.0f / 255.0f , 255.0f / 255.0f),      // SUB_IMAGE 用.
        new Color(113.0f / 255.0f, 113.0f / 255.0f, 113.0f / 255.0f , 255.0f / 255.0f)      // TEXT 用.
    };
}
