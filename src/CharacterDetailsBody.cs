/*
 * Fills a character detail panel's Text fields from a character definition and its performance
 * parameters, or masks them with "???" for a character that is not revealed. Most single fields
 * are null-checked, so layouts can leave some out. Rank strings come from the resource DB. Passive
 * skill slots are filled in index order, and slots past the skill count get the no-skill text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CharacterDetailsBody
{
    [SerializeField]
    private Text hp;
    [SerializeField]
    private Text defend;
    [SerializeField]
    private Text movementSpeed;
    [SerializeField]
    private Text coverSpeed;
    [SerializeField]
    private Text capacity;
    [SerializeField]
    private Text specialist;
    [SerializeField]
    private Text ability;
    [SerializeField]
    private Text abilityCD;

    [SerializeField]
    private Text abilityPower; // アビリティ依存の説明文

    [SerializeField]
    private Text abilityRange;

    [Header("PowerDescription")]

    [SerializeField]
    private Text powerDescription; // 威力/時間に依存した説明文

    [Header("HideParameter")]

    [SerializeField]
    private GameObject paramRange; // 補助の場合のみ表示

    /// <summary>
    /// One Text per passive skill slot, in skill index order.
    /// </summary>
    [SerializeField]
    private List<Text> personalPassive = new List<Text>();
    // 内部処理 ============================================================================
    public void SetParam(ICharacterDef charaDef, ICharacterPerfParams param)
    {
        if (this.hp != null)
        {
            // "n0" gives grouped digits with no decimals, e.g. 12345 shows as "12,345" in an
            // English culture.
            this.hp.text = param.MaxHealth.ToString("n0");
        }
        if (this.defend != null)
        {
            // One decimal place, e.g. 12.34 shows as "12.3".
            this.defend.text = param.Defense.ToString("0.0");
        }
        if (this.movementSpeed != null)
        {
            this.movementSpeed.text = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.MoveSpeed, param.MoveSpeed);
        }
        if (this.coverSpeed != null)
        {
            this.coverSpeed.text = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.StandSquatSpeed, param.StandSquatSpeed);
        }
        if (this.capacity != null)
        {
            this.capacity.text = param.MaxWeaponWeight.ToString("n0");
        }
        
        if (this.ability != null)
        {
            this.ability.text = param.ClassAbilityNameText(charaDef.Class);
        }
        
        if (this.specialist != null)
        {
            this.specialist.text = charaDef.GetFavoriteWeaponType();

        }
        
        if (this.abilityCD != null)
        {
            // The raw cooldown value is followed by the seconds suffix.
            this.abilityCD.text = param.ClassCoolTime + "秒";
        }
        
        if (this.abilityPower != null)
        {
            this.abilityPower.text = param.ClassPowerText(charaDef.Class);
        }
        
        var powerDescriptionStr = string.Empty;
        if (this.powerDescription != null)
        {
            // The range is written only when both powerDescription and paramRange exist. Medic and
            // Engineer show the range panel with the skill-power label. Attacker and Defender hide
            // it with the skill-time label, and any other class leaves the label empty.
            switch (charaDef.Class)
            {
                case EClass.Medic:
                case EClass.Engineer:
                    if (paramRange != null)
                    {
                        paramRange.SetActive(true);
                        this.abilityRange.text = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.ClassAbilityRange, param.ClassRange);
                    }
                    powerDescriptionStr = "スキル威力 ";
                break;
                case EClass.Attacker:
                case EClass.Defender:
                    if (paramRange != null)
                    {
                        paramRange.SetActive(false);
                        this.abilityRange.text = CResourceManager.Instance.DB.GetParamRank(EParamTypeForRank.ClassAbilityRange, param.ClassRange);
                    }
                    powerDescriptionStr = "スキル時間 ";
                break;
            }
            
            this.powerDescription.text = powerDescriptionStr;
        }

        var skillCount = param.SkillCount;

        for (int i = 0; i < personalPassive.Count; i++)
        {
            // For example, with three slots and SkillCount 1, slot 0 gets skill 0's text and slots
            // 1 and 2 get the no-skill text.
            if (skillCount <= i)
            {
                if (personalPassive[i] != null)
                {
                    personalPassive[i].text = GameDef.NoSkillText;
                }
                
                continue;
            }
            
            var skill = param.GetSkill(i);
            personalPassive[i].text = param.GetSkillEffectText(skill);
        }
    } 

    public void SetSecretParam()
    {
        if (this.hp != null)            this.hp.text            = "???";
        if (this.defend != null)        this.defend.text        = "???";
        if (this.movementSpeed != null) this.movementSpeed.text = "???";
        if (this.coverSpeed != null)    this.coverSpeed.text    = "???";
        if (this.capacity != null)      this.capacity.text      = "???";
        if (this.ability != null)       this.ability.text       = "???";
        if (this.specialist != null)    this.specialist.text    = "???";
        if (this.abilityCD != null)     this.abilityCD.text     = "???";
        if (this.abilityPower != null)  this.abilityPower.text  = "???";
        if (this.abilityRange != null)  this.abilityRange.text  = "???";
        // The range panel is shown whatever the class, so its masked value is visible.
        if (this.paramRange != null)    this.paramRange.SetActive(true);
            
        for (int i = 0; i < personalPassive.Count; i++)
        {
            personalPassive[i].text = GameDef.NoSkillText;
        }
    }
}
