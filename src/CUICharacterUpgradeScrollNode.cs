/*
 * Draws one character row of the upgrade list. ChangeData hands the data to the base class and
 * then refreshes. UpdateData fills name, one-based level, experience and icon from the character
 * definition, and picks the background and button label from the reinforcement state at the
 * current time. Last, it marks the row in use and disables the button when it holds the player's
 * current character.
 */
using UnityEngine;

using UnityEngine.UI;


public class CUICharacterUpgradeScrollNode : AUIScrollNodeBase<CUICharacterUpgradeScrollData>
{
	[SerializeField]
	private Text NameText;
	[SerializeField]
	private Text LevelText;

    //デバッグ用
    [SerializeField]
    private Text ExpText;

    [SerializeField]
    private Image CharacterImage;

    [SerializeField]
    private Button m_UpgradeButton;

    [SerializeField]
    private Image bgNormal;
    [SerializeField]
    private Image bgReinforcing;
    [SerializeField]
    private Image bgReinforced;
    [SerializeField]
    private Text btnText;

    public override void ChangeData(int dataId, CUICharacterUpgradeScrollData data)
    {
        base.ChangeData(dataId, data);
        this.UpdateData();
    }

    //更新
    public override void UpdateData()
    {
        // With no data bound nothing is updated, including the base refresh.
        if (this.CacheData == null) return;

        ICharacterDef caracter_def = this.CacheData.CharacterDef;
        // If the definition is missing, name, level, experience and icon keep whatever they showed
        // before, while the state and button below are still refreshed.
        if (caracter_def != null)
        {
            this.NameText.ValidAction(txt => txt.text = caracter_def.Name);
            this.LevelText.ValidAction(txt => txt.text = "Level." + (CacheData.Level + 1).ToString());

            this.ExpText.ValidAction(txt => txt.text = "Exp." + this.CacheData.Exp.ToString());

            CMonoSingleton<CResourceManager>.Instance.SetSpriteAsync(caracter_def.IconMbResPath, this.CharacterImage, false);
        }
        EReinforceState state = CacheData.CheckReinforceState(CMonoSingleton<CWebRequestManager>.Instance.NowTime);

        changeBg(state);
        if(state == EReinforceState.Reinforcing)
        {
            btnText.text = "強化中";
        }
        else if (state == EReinforceState.Reinforced)
        {
            btnText.text = "強化完了";
        }
        else
        {
            btnText.text = "強化";
        }

        // This check runs after the state labels so that, for the character currently in play, the
        // in-use label replaces any reinforcement label.
        if(CMonoSingleton<CSaveDataManager>.Instance.UserData.PlayCharacterId == this.CacheData.CharacterId)
        {
            btnText.text = "使用中";
            m_UpgradeButton.interactable = false;
        }
        else
        {
            // Re-enabling here matters because ChangeData can later give this same row a character
            // that is not in play.
            m_UpgradeButton.interactable = true;
        }

        base.UpdateData();
    }

    private void changeBg(EReinforceState state)
    {
        // Each of the three states activates exactly one background; any other state leaves all of
        // them hidden.
        bgNormal.gameObject.SetActive(state == EReinforceState.None);
        bgReinforced.gameObject.SetActive(state == EReinforceState.Reinforced);
        bgReinforcing.gameObject.SetActive(state == EReinforceState.Reinforcing);
    }
}
