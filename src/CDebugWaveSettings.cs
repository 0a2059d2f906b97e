/*
 * A debug panel for editing the wave layout of a game rule definition taken from the resource
 * manager's database. A story id selects that story's game rule and locks the rule dropdown. A
 * rule id caches the CGameRuleDef and pushes its wave count into the WaveCount field.
 * WaveCountValueChanged resizes Waves and rebuilds the wave list, setWaveIndex shows the chosen
 * wave's enemy count, and UpdateEnemyCountText resizes that wave's Enemys and opens one bot row
 * per enemy. The per-row setters write bot id, AI level and character level into the wave picked
 * by ddWaveIndex, creating missing entries as needed, and all edits change the cached gameRule
 * object in place.
 */
using UnityEngine;
using UnityEngine.UI;
using String = System.String;

public class CDebugWaveSettings : MonoBehaviour
{
    public Button m_BackButton;

    public Dropdown dropdownGameRuleDefID;
    public Dropdown dropdownStoryDefID;

    // dropdown without UI
    [System.NonSerialized] public DebugMenu.CDropdown ddGameRuleID;
    [System.NonSerialized] public DebugMenu.CDropdown ddStoryId;
    [System.NonSerialized] public DebugMenu.CDropdown ddWaveIndex;

	/// <summary>
	/// These are parallel arrays indexed by enemy slot. UpdateEnemyCountText walks
	/// aDropdownBotId.Length slots and uses the same index into the other two, so all three need at
	/// least that many entries.
	/// </summary>
	public Dropdown[] aDropdownBotId;
	public Dropdown[] aDropdownBotAILevel;
	public Dropdown[] aDropdownBotCharaLevel;
	public InputField WaveCount;
	public InputField EnemyCount;
    public Dropdown dropdownWave;

    // dropdown without UI
    [System.NonSerialized] public DebugMenu.CPlayerDropdown[] aDdTeam1 = new DebugMenu.CPlayerDropdown[4];
    [System.NonSerialized] public DebugMenu.CDropdown[] ddBotAILevel = new DebugMenu.CDropdown[4];
    [System.NonSerialized] public DebugMenu.CDropdown[] ddBotCharaLevel = new DebugMenu.CDropdown[4];

    /// <summary>
    /// This is the rule being edited. It stays null until setGameRuleId finds a definition, and
    /// edits go to the object GetGameRuleDef returned.
    /// </summary>
    private CGameRuleDef gameRule = null;

    private CSO_AIParams cso_AIParams = null;

    public void Init()
    {

    }

    /// <summary>
    /// A positive story id takes precedence and the rule id is then ignored. For example, (3, 7)
    /// selects story 3 only, while (0, 7) selects rule 7; non-positive values for both change
    /// nothing.
    /// </summary>
    public void OpenWaveSettings(int StoryId, int ruleId)
    {
        if (StoryId > 0)
        {
            if (ddStoryId != null)
            {
                ddStoryId.SetSelectedItemById(StoryId);
            }
        }
        else if (ruleId > 0)
        {
            if (ddGameRuleID != null)
            {
                ddGameRuleID.SetSelectedItemById(ruleId);
            }
        }
    }

    private void setStoryId(int storyId)
    {
        CStoryDef storyDef = CMonoSingleton<CResourceManager>.Instance.DB.GetDef<CStoryDef>(storyId);
        // An unknown story id unlocks the rule dropdown so a rule can be picked by hand.
        if (storyDef == null)
        {
            dropdownGameRuleDefID.interactable = true;
            return;
        }

        if (ddGameRuleID != null)
        {
            ddGameRuleID.SetSelectedItemById(storyDef.InGameSettings.GameRuleId);
        }

        dropdownGameRuleDefID.interactable = false;
    }


    private void setGameRuleId(int ruleId)
    {
        // This runs before gameRule is replaced, so it sees the rule being left.
        SaveGameRule();

        IGameRuleDef _gameRule = CMonoSingleton<CResourceManager>.Instance.DB.GetGameRuleDef(ruleId);
        if (_gameRule == null)
        {
            // An unknown id keeps the previously cached rule.
            return;
        }
        gameRule = _gameRule as CGameRuleDef;
        // A null wave list becomes an empty array, so the count shows 0 and later resizing has a
        // source to copy from.
        if (gameRule.Waves == null)
            gameRule.Waves = new CGameRuleDef.WaveDef[0];        

        UpdateWaveCountText();
    }

    private void UpdateWaveCountText()
    {
        if (gameRule == null || gameRule.Waves == null)
        {
            return;
        }

        WaveCount.text = gameRule.Waves.Length.ToString();
        // Invoking onValueChanged hands the new count to the field's listeners, so dependent UI
        // follows the loaded rule.
        WaveCount.onValueChanged.Invoke(WaveCount.text);
    }

    /// <summary>
    /// This resizes Waves to the parsed count and keeps the leading entries. With 3 waves, "5"
    /// gives 5 slots with the first 3 copied and 2 null, "2" keeps the first 2, and "0" gives an
    /// empty array. Text that doesn't parse, or having no cached rule, changes nothing and returns
    /// before the dropdown is touched.
    /// </summary>
    private void WaveCountValueChanged(string value)
    {
        int intValue = 0;
        if (int.TryParse(value, out intValue) && gameRule != null)
        {
            if (gameRule.Waves != null && intValue > 0)
            {
                CGameRuleDef.WaveDef[] newWaves = new CGameRuleDef.WaveDef[intValue];
                int copyCount = Mathf.Min(newWaves.Length, gameRule.Waves.Length);
                for (int i = 0; i < copyCount; ++i)
                {
                    newWaves[i] = gameRule.Waves[i];
                }

                gameRule.Waves = newWaves;
            }
            else
            {
                gameRule.Waves = new CGameRuleDef.WaveDef[intValue];
            }
        }
        else
        {
            return;
        }

        // Item ids equal wave indices, so ddWaveIndex.SelectedId can later serve directly as the
        // index into Waves. An empty list gets a single prompt item with id 0.
        if (dropdownWave != null)
        {
            ddWaveIndex.Clear();

            if(gameRule.Waves.Length == 0)
            {
                ddWaveIndex.AddItem("WaveCountをセットしてください", 0);
            }
            else
            {        
                for (int i = 0; i < gameRule.Waves.Length; ++i)
                {
                    ddWaveIndex.AddItem("Wave  " + i.ToString(), i);
                }
            }

            ddWaveIndex.SetSelectedItemByIndex(0);
        }
    }

    public void setWaveIndex(int waveIndex)
    {
        // With no rule or an index past the end, the enemy count shows 0 and is locked.
        if (gameRule == null || gameRule.Waves == null || gameRule.Waves.Length <= waveIndex)
        {
            EnemyCount.text = "0";
            EnemyCount.onValueChanged.Invoke(EnemyCount.text);

            EnemyCount.interactable = false;
            return;
        }

        // A missing wave or enemy list is created here, so the count and the later setters always
        // have an array to work on.
        if (gameRule.Waves[waveIndex] == null)
        {
            gameRule.Waves[waveIndex] = new CGameRuleDef.WaveDef();
        }


        if (gameRule.Waves[waveIndex].Enemys == null)
        {
            gameRule.Waves[waveIndex].Enemys = new CGameRuleDef.EnemyBotInfo[0];
        }


        EnemyCount.text = gameRule.Waves[waveIndex].Enemys.Length.ToString();
        EnemyCount.onValueChanged.Invoke(EnemyCount.text);

        EnemyCount.interactable = true;
    }

    public void UpdateEnemyCountText(string value)
    {
        // Wave item ids match indices, so the selected id is the wave index.
        int waveIndex = ddWaveIndex.SelectedId; 

        int intValue = 0;
        if (int.TryParse(value, out intValue) && gameRule != null
            && gameRule.Waves != null && gameRule.Waves.Length > waveIndex)
        {

            if (gameRule.Waves[waveIndex] == null)
            {
                gameRule.Waves[waveIndex] = new CGameRuleDef.WaveDef();
            }

            // This applies the same prefix-keeping resize as the wave count to the selected wave's
            // Enemys.
            if (gameRule.Waves[waveIndex].Enemys != null && intValue > 0)
            {
                CGameRuleDef.EnemyBotInfo[] newEnemys = new CGameRuleDef.EnemyBotInfo[intValue];
                int copyCount = Mathf.Min(newEnemys.Length, gameRule.Waves[waveIndex].Enemys.Length);
                for (int i = 0; i < copyCount; ++i)
                {
                    newEnemys[i] = gameRule.Waves[waveIndex].Enemys[i];
                }

                gameRule.Waves[waveIndex].Enemys = newEnemys;
            }
            else
            {
                gameRule.Waves[waveIndex].Enemys = new CGameRuleDef.EnemyBotInfo[intValue];
            }

            // active each dropdown 
            for (int i = 0; i < aDropdownBotId.Length; ++i)
            {
                // Slots below the enemy count are opened and loaded from their entry: with 4 rows
                // and a count of 2, rows 0 and 1 open and rows 2 and 3 close. A null entry, such
                // as one just added by growing the array, leaves that row's selections as they
                // were.
                if (i < gameRule.Waves[waveIndex].Enemys.Length)
                {
                    aDropdownBotId[i].interactable = true;
                    aDropdownBotAILevel[i].interactable = true;
                    aDropdownBotCharaLevel[i].interactable = true;

                    if (aDdTeam1[i] != null && gameRule.Waves[waveIndex].Enemys[i] != null)
                    {
                        aDdTeam1[i].SetSelectedItemById(gameRule.Waves[waveIndex].Enemys[i].EnemyID);
                        ddBotAILevel[i].SetSelectedItemById(gameRule.Waves[waveIndex].Enemys[i].AILevel);
                        ddBotCharaLevel[i].SetSelectedItemById(gameRule.Waves[waveIndex].Enemys[i].CharaLevel);
                    }
                }
                else
                {
                    // Closed rows are reset to id 0 in all three dropdowns.
                    aDropdownBotId[i].interactable = false;
                    aDropdownBotAILevel[i].interactable = false;
                    aDropdownBotCharaLevel[i].interactable = false;
                    if (aDdTeam1[i] != null)
                    {
                        aDdTeam1[i].SetSelectedItemById(0);
                        ddBotAILevel[i].SetSelectedItemById(0);
                        ddBotCharaLevel[i].SetSelectedItemById(0);
                    }
                }
            }
        }
        else
        {
            // Bad input, no rule or an out-of-range wave closes and resets every row.
            for (int i = 0; i < aDropdownBotId.Length; ++i)
            {
                aDropdownBotId[i].interactable = false;
                aDropdownBotAILevel[i].interactable = false;
                aDropdownBotCharaLevel[i].interactable = false;
                if (aDdTeam1[i] != null)
                {
                    aDdTeam1[i].SetSelectedItemById(0);
                    ddBotAILevel[i].SetSelectedItemById(0);
                    ddBotCharaLevel[i].SetSelectedItemById(0);
                }
            }

        }
    }

    public void setBotId(int enemyIndex, int botId)
    {
        int waveIndex = ddWaveIndex.SelectedId;

        // The write happens only when the wave and enemy slot exist, and a null entry is first
        // created with both levels at 0.
        if (gameRule != null && gameRule.Waves != null && gameRule.Waves.Length > waveIndex && gameRule.Waves[waveIndex] != null
            && gameRule.Waves[waveIndex].Enemys != null && enemyIndex < gameRule.Waves[waveIndex].Enemys.Length)
        {
            if (gameRule.Waves[waveIndex].Enemys[enemyIndex] == null)
            {
                gameRule.Waves[waveIndex].Enemys[enemyIndex] = new CGameRuleDef.EnemyBotInfo();
                gameRule.Waves[waveIndex].Enemys[enemyIndex].AILevel = 0;
                gameRule.Waves[waveIndex].Enemys[enemyIndex].CharaLevel = 0;
            }

            gameRule.Waves[waveIndex].Enemys[enemyIndex].EnemyID = botId;
        }

        // レベル一覧に表示上のレベル一覧を反映
        CDataBase db = CMonoSingleton<CResourceManager>.Instance.DB;
        // The character level list is rebuilt even when the write above was skipped. An unknown
        // bot or character leaves the list unchanged.
        IBotDef botDef = db.GetBotDef(botId);
        if (botDef == null)
        {
            return;
        }

        int CharacterDefID = db.GetBotDef(botId).CharacterId;
        ICharacterDef characterDef = db.GetCharacterDef(CharacterDefID);

        if (characterDef == null)
        {
            return;
        }

        int currentLevel = ddBotCharaLevel[enemyIndex].SelectedIndex;
        ddBotCharaLevel[enemyIndex].Clear();

        // Items run from "Lv. 0" to MaxLevel-1, with ids equal to the level, so MaxLevel 3 gives
        // ids 0, 1 and 2.
        for (int i = 0; i < characterDef.MaxLevel; ++i)
        {
            ddBotCharaLevel[enemyIndex].AddItem("Lv. " + i.ToString(), i);
        }

        // The previous index is kept while it is still valid. Otherwise, for example index 5 with
        // only 3 items, the selection falls back to the first item.
        if (!ddBotCharaLevel[enemyIndex].SetSelectedItemByIndex(currentLevel))
        {
            ddBotCharaLevel[enemyIndex].SetSelectedItemByIndex(0);
        }
    }

    public void setBotLevel(int enemyIndex, int botLevel)
    {
        int waveIndex = ddWaveIndex.SelectedId;

        // This uses the same guard and lazy creation as setBotId, but writes only AILevel.
        if (gameRule != null && gameRule.Waves != null && gameRule.Waves.Length > waveIndex && gameRule.Waves[waveIndex] != null
            && gameRule.Waves[waveIndex].Enemys != null && enemyIndex < gameRule.Waves[waveIndex].Enemys.Length)
        {
            if (gameRule.Waves[waveIndex].Enemys[enemyIndex] == null)
            {
                gameRule.Waves[waveIndex].Enemys[enemyIndex] = new CGameRuleDef.EnemyBotInfo();
                gameRule.Waves[waveIndex].Enemys[enemyIndex].AILevel = 0;
                gameRule.Waves[waveIndex].Enemys[enemyIndex].CharaLevel = 0;
            }

            gameRule.Waves[waveIndex].Enemys[enemyIndex].AILevel = botLevel;
        }
    }

    public void setBotCharaLevel(int enemyIndex, int botLevel)
    {
        int waveIndex = ddWaveIndex.SelectedId;

        // This uses the same guard and lazy creation as setBotId, but writes only CharaLevel.
        if (gameRule != null && gameRule.Waves != null && gameRule.Waves.Length > waveIndex && gameRule.Waves[waveIndex] != null
            && gameRule.Waves[waveIndex].Enemys != null && enemyIndex < gameRule.Waves[waveIndex].Enemys.Length)
        {
            if (gameRule.Waves[waveIndex].Enemys[enemyIndex] == null)
            {
                gameRule.Waves[waveIndex].Enemys[enemyIndex] = new CGameRuleDef.EnemyBotInfo();
                gameRule.Waves[waveIndex].Enemys[enemyIndex].AILevel = 0;
                gameRule.Waves[waveIndex].Enemys[enemyIndex].CharaLevel = 0;
            }

            gameRule.Waves[waveIndex].Enemys[enemyIndex].CharaLevel = botLevel;
        }
    }

    public void SaveGameRule()
    {
    }
}
