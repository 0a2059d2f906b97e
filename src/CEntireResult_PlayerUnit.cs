/*
 * Holds the UI widgets of one player row on the result screen and fills them from a Hashtable. Set
 * applies only keys that are present and whose widget is assigned, so partial data leaves the
 * other widgets untouched. SetDisconnectedPlayerResult instead blanks the texts, writes a fixed
 * label and hides both images.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


/// 全体リザルト　プレイヤーユニット
[Serializable]
public class CEntireResult_PlayerUnit {
   

    /// プレイヤー画像
    [SerializeField]
    private Image m_PlayerImage;
    
    /// プレイヤー名
    [SerializeField]
    private Text m_PlayerName;

    /// 撃破数
    [SerializeField]
    private Text m_KillNumber;

    /// 自壊数
    [SerializeField]
    private Text m_DeathNumber;

    /// 連撃数
    [SerializeField]
    private Text m_ContinueKillNumber;

    /// ヘッドショット数
    [SerializeField]
    private Text m_HeadshotNumber;

    /// 切断数
    [SerializeField]
    private Text m_BreakNumber;

    /// ランク画像
    [SerializeField]
    private Image m_RankImage;
    
    /// <summary>
    /// プレイヤーの設定
    /// </summary>
    /// <param name="data">データ</param>
  
    public void Set(Hashtable data)
    {   
        // The color goes to the six text labels only, and the two images keep theirs. The value
        // must be a boxed Color for the cast.
        if (data.ContainsKey("color"))
        {
            Color color = (Color)data["color"];

            if (this.m_PlayerName != null)
            {
                this.m_PlayerName.color = color;
            }

            if (this.m_KillNumber != null)
            {
                this.m_KillNumber.color = color;
            }

            if (this.m_DeathNumber != null)
            {
                this.m_DeathNumber.color = color;
            }

            if (this.m_ContinueKillNumber != null)
            {
                this.m_ContinueKillNumber.color = color;
            }

            if (this.m_HeadshotNumber != null)
            {
                this.m_HeadshotNumber.color = color;
            }

            if (this.m_BreakNumber != null)
            {
                this.m_BreakNumber.color = color;
            }
        }

        // The image's sizeDelta is set to the sprite's pixel rect, so a 256x256 sprite gives a
        // sizeDelta of 256 by 256.
        if (this.m_PlayerImage != null && data.ContainsKey("sprite") )
        {
            Sprite texture = data["sprite"] as Sprite;

            RectTransform rt = this.m_PlayerImage.gameObject.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(texture.rect.width, texture.rect.height);
            this.m_PlayerImage.sprite = texture;
        }

        // Values are shown through ToString, so ints and strings both work here and below.
        if (this.m_PlayerName != null && data.ContainsKey("name"))
        {
            this.m_PlayerName.text = data["name"].ToString();
        }

        if (this.m_KillNumber != null && data.ContainsKey("kill"))
        {
            this.m_KillNumber.text = data["kill"].ToString();
        }

        if (this.m_DeathNumber != null && data.ContainsKey("death"))
        {
            this.m_DeathNumber.text = data["death"].ToString();
        }

        if (this.m_ContinueKillNumber != null && data.ContainsKey("continue"))
        {
            this.m_ContinueKillNumber.text = data["continue"].ToString();
        }

        if (this.m_HeadshotNumber != null && data.ContainsKey("headshot"))
        {
            this.m_HeadshotNumber.text = data["headshot"].ToString();
        }
  
        if (this.m_BreakNumber != null && data.ContainsKey("break"))
        {   
            this.m_BreakNumber.text = data["break"].ToString();
        }
        if (this.m_RankImage != null && data.ContainsKey("rank"))
        {
            string path = null;
            // Ranks 1 to 4 pick an icon path. Any other rank leaves path null, so the current rank
            // image stays. The cast requires a boxed int.
            switch((int)data["rank"])
            {
            case 1:
                path = "Textures/OtherIcons/Result_1st";
                break;
            case 2:
                path = "Textures/OtherIcons/Result_2nd";
                break;
            case 3:
                path = "Textures/OtherIcons/Result_3rd";
                break;
            case 4:
                path = "Textures/OtherIcons/Result_4th";
                break;
            }
            
            if (!string.IsNullOrEmpty(path))
            {
                var sprite = CMonoSingleton<CResourceManager>.Instance.Load<Sprite>(path);

                // Only a valid loaded sprite replaces the icon, and the image is resized to that
                // sprite's pixel rect.
                if (sprite.IsValid())
                {
                    var rt = this.m_RankImage.gameObject.GetComponent<RectTransform>();
                    rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
                    this.m_RankImage.sprite = sprite;
                }
            }
        }
    }
    
    public void SetDisconnectedPlayerResult()
    {
        // Unlike Set, this touches every widget with no null checks, so all fields must be
        // assigned. Set has no SetActive call, so images hidden here stay hidden if the same unit
        // is later filled by Set.
        m_PlayerImage.gameObject.SetActive(false);
        this.m_PlayerName.text = "(切断されたプレイヤー)";
        this.m_KillNumber.text = string.Empty;
        this.m_DeathNumber.text = string.Empty;
        this.m_ContinueKillNumber.text = string.Empty;
        this.m_HeadshotNumber.text = string.Empty;
        this.m_BreakNumber.text = string.Empty;
        this.m_RankImage.gameObject.SetActive(false);
    }
}
