/*
 * Wraps Unity UI Dropdowns for a debug menu so that each option carries an integer id. CDropdown
 * keeps m_IdList in step with the Dropdown's options, turns onValueChanged indexes into ids, and
 * raises OnItemSelected. Each subclass subscribes to that event in its constructor. The weapon,
 * character and clothes subclasses write the choice into the user save data through
 * CSaveDataManager and then save it. The player and map subclasses subscribe handlers that do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

namespace DebugMenu
{
	/// -------------------------------------------------
	/// デバッグメニューのドロップダウンメニュー表示
	/// -------------------------------------------------
	public class CDropdown
	{
		/// <summary>
		/// Receives an id, not an index; an out-of-range index arrives as InvalidId.
		/// </summary>
		public event System.Action<int> OnItemSelected = null;

        // プロパティ
        public virtual int InvalidId { get { return -1; } }
        public int ItemCount { get { return m_IdList.Count; } }
        public int SelectedIndex { get { return m_Dropdown.value; } }
        /// <summary>
        /// Indexes m_IdList by the Dropdown's value, so it needs at least one item and a value
        /// within range.
        /// </summary>
        public int SelectedId { get { return m_IdList[m_Dropdown.value]; } }
        public Dropdown DropdownRef { get { return m_Dropdown; } }

        // メンバ変数
        Dropdown m_Dropdown;
        /// <summary>
        /// Parallel to m_Dropdown.options: entry i is the id of option i. Clear and AddItem change
        /// both lists together, and editing options through DropdownRef breaks that pairing.
        /// </summary>
        List<int> m_IdList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CDropdown(Dropdown i_Dropdown)
        {
            // 登録
            m_Dropdown = i_Dropdown;
            m_IdList = new List<int>();
            // Every value change made in the UI, and every assignment of a different value,
            // reaches OnItemSelected through this listener.
            m_Dropdown.onValueChanged.AddListener(OnDropdownSelectedCallback);
        }

        /// <summary>
        /// 値を全消去
        /// </summary>
        public void Clear()
        {
            m_Dropdown.options.Clear();
            // Blanks the label as well, so no old caption remains after the list is emptied.
            m_Dropdown.captionText.text = string.Empty;
            m_IdList.Clear();
        }

        /// <summary>
        /// 要素の追加
        /// </summary>
        /// <param name="i_Caption">表示用文字列</param>
        /// <param name="i_Id">このドロップダウンメニューで使用するID</param>
        public void AddItem(string i_Caption, int i_Id)
        {
            m_Dropdown.options.Add(new Dropdown.OptionData(i_Caption));
            // Only the first option writes the caption, so after Clear the label shows that first
            // entry.
            if (m_Dropdown.options.Count == 1)
            {
                // 最初の要素を登録した時は必ず表示
                m_Dropdown.captionText.text = m_Dropdown.options[0].text;
            }
            m_IdList.Add(i_Id);
        }

        /// <summary>
        /// Idに対応したindex配置を取得
        /// </summary>
        /// <param name="i_Id">指定のID</param>
        /// <returns>ドロップダウンの子の配置、見つからなかった時は-1</returns>
        public int GetItemIndexById(int i_Id)
        {
            // A linear search that returns the first match. A duplicated id resolves to its lowest
            // index, and a missing id returns -1 rather than InvalidId.
            for (int i = 0; i < m_IdList.Count; ++i)
            {
                if (m_IdList[i] == i_Id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// index配置のIdを取得
        /// </summary>
        /// <param name="i_Index">configのindex配置</param>
        /// <returns>アイテムに対応したID、見つからなかった時はInvalidId</returns>
        public int GetIdByItemIndex(int i_Index)
        {
            // For example, with three items, indexes 0 to 2 return their ids, while -1 or 3 return
            // InvalidId, which is 0 in the subclasses.
            if(i_Index < 0 || ItemCount <= i_Index)
            {
                return InvalidId;
            }
            return m_IdList[i_Index];
        }
        

        /// <summary>
        /// 指定のIDの項目を表示
        /// </summary>
        /// <param name="i_Id">表示したい項目のID</param>
        /// <returns>指定したIDが登録されていたら</returns>
        public bool SetSelectedItemById(int i_Id)
        {
            int index = GetItemIndexById(i_Id);
            if (0 <= index)
            {
                // Assigning an unchanged value raises no event, so in that case the index is
                // invoked by hand, and OnItemSelected runs either way.
                if (m_Dropdown.value != index)
                {
                    m_Dropdown.value = index;
                }
                else
                {
                    // 同じ値なので再登録
                    m_Dropdown.onValueChanged.Invoke(index);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 指定したindex番目を表示
        /// </summary>
        /// <param name="i_Index">登録順　0～</param>
        /// <returns>存在しないindex配置を指定した時はfalse</returns>
        public bool SetSelectedItemByIndex(int i_Index)
        {
            if(i_Index < 0 || ItemCount <= i_Index)
            {
                return false;
            }
            m_Dropdown.value = i_Index;
            // Raised directly, so listeners run even when the index was already selected.
            if(OnItemSelected != null)
            {
                OnItemSelected.Invoke(GetIdByItemIndex(i_Index));
            }
            return true;
        }

        /// <summary>
        /// ドロップダウンが選択された時に呼ばれるコールバック関数
        /// </summary>
        /// <param name="i_Index">選択されたアイテムの配置</param>
        private void OnDropdownSelectedCallback(int i_Index)
        {
            if(OnItemSelected != null)
            {
                OnItemSelected(GetIdByItemIndex(i_Index));
            }
        }
    }

    /// <summary>
    /// 武器選択ドロップダウン
    /// </summary>
    class CWeaponDropdown : CDropdown
    {
        /// <summary>
        /// The index into the character's weaponSlotTable that this dropdown writes.
        /// </summary>
        int m_Slot;     // 武器選択
        
        private CWeaponDropdown(Dropdown i_Dropdown) : base(i_Dropdown) {}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CWeaponDropdown(Dropdown i_Dropdown, int i_Slot) : base(i_Dropdown)
        {
            // 登録
            m_Slot = i_Slot;
            this.OnItemSelected += OnItemSelectedCallback;
        }

        public override int InvalidId { get { return 0; } }
        private void OnItemSelectedCallback(int i_Id)
        {
            // Resolves the chosen weapon id to an owned item id and stores it in the playing
            // character's slot. It tries the owned weapons first, then the default weapon table,
            // and finally creates a new weapon.
            CSaveDataManager saveMng = CMonoSingleton<CSaveDataManager>.Instance;

            // Zero means no owned weapon has been found yet; each later step runs only while the
            // value stays zero.
            long belongId = 0;
            saveMng.UserData.ForEachWeaponData((IUserWeaponData data) =>
            {
                // The lambda returns false on a match and true otherwise; belongId keeps the
                // BelongingId of the match.
                if(data.WeaponId == i_Id)
                {
                    // 持ってる！
                    belongId = data.BelongingId;
                    return false;
                }
                return true;
            });

            if(belongId == 0)
            {
                // 持ってない武器を選んだ
                if(CResourceManager.DefaultWeaponDictionary.ContainsValue(i_Id))
                {
                    // デフォルトで持っている
                    foreach(KeyValuePair<long, int> pair in CResourceManager.DefaultWeaponDictionary)
                    {
                        // The dictionary maps an owned id to a weapon id, so the search is by
                        // value and the key is taken.
                        if(pair.Value == i_Id)
                        {
                            // 持ってる！
                            belongId = pair.Key;
                            break;
                        }
                    }
                }

                if(belongId == 0)
                {
                    // 武器を作る
                    CUserWeaponData weaponData = new CUserWeaponData();
                    weaponData.weaponId = i_Id;
                    // SetWeaponData supplies the id for the new weapon entry.
                    belongId = saveMng.UserData.SetWeaponData(weaponData, false);
                }
            }
            
            // アクティブキャラを取得
            var playCharaId = saveMng.UserData.PlayCharacterId;
            {
                var charaData = saveMng.UserData.GetCharacterData(playCharaId);
                // Edits a copy; a character without saved data starts from a fresh record with
                // only its id set.
                var newCharaData = charaData != null ? new CUserCharacterData(charaData) : new CUserCharacterData() { characterId = playCharaId };
                newCharaData.weaponSlotTable[m_Slot] = belongId;        // 見つかったIDを登録する

                // 保存
                saveMng.UserData.SetCharacterData(newCharaData);
                saveMng.SaveUserData();
            }
        }
    }

    class CCharaDropdown : CDropdown
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CCharaDropdown(Dropdown i_Dropdown) : base(i_Dropdown)
        {
            // 登録
            this.OnItemSelected += OnItemSelectedCallback;
        }

        public override int InvalidId { get { return 0; } }
        private void OnItemSelectedCallback(int i_Id)
        {
            CSaveDataManager saveMng = CMonoSingleton<CSaveDataManager>.Instance;

            // Id 0, which is InvalidId here, leaves the current character unchanged and skips the
            // save.
            if(i_Id != InvalidId)
            {
                saveMng.UserData.PlayCharacterId = i_Id;
                saveMng.SaveUserData();
            }
        }
    }

    class CClothesDropdown : CDropdown
	{
		/// <summary>
		/// Selects which clothes field of the character receives the chosen id; Accessory writes
		/// clothesIdFace.
		/// </summary>
		public enum EPosition
		{
			Accessory = 0,
			Tops,
			Bottoms,
		}
		EPosition m_ePosition;
		
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CClothesDropdown(Dropdown i_Dropdown, EPosition i_ePosition) : base(i_Dropdown)
        {
            // 登録
            m_ePosition = i_ePosition;
			this.OnItemSelected += OnItemSelectedCallback;
        }

        public override int InvalidId { get { return 0; } }
        private void OnItemSelectedCallback(int i_Id)
        {
            CSaveDataManager saveMng = CMonoSingleton<CSaveDataManager>.Instance;

            var playCharaId = saveMng.UserData.PlayCharacterId;
            var charaData = saveMng.UserData.GetCharacterData(playCharaId);
            // When the playing character has no saved data, nothing is added or saved.
            if(charaData == null)
            {
                // キャラの指定がない
                return;
            }

            // Id 0 skips the ownership check and is written into the slot as it is.
            if (i_Id != 0)
            {
                // アイテムを持っていない時は足す
                bool bHave = false;
                saveMng.UserData.ForEachClothesData((IUserClothesData data) =>
                {
                    // An entry with a count of zero or less is treated as not owned, so a new
                    // entry with count 1 is stored.
                    if (data.ClothesId == i_Id)
                    {
                        // 発見！
                        if (0 < data.Count)
                        {
                            bHave = true;
                        }
                        return false;
                    }
                    return true;
                });

                if (!bHave)
                {
                    var clothesData = new CUserClothesData();
                    clothesData.clothesId = i_Id;
                    clothesData.count = 1;
                    saveMng.UserData.SetClothesData(clothesData);
                }
            }

            // キャラを編集
            var newCharaData = new CUserCharacterData(charaData);
            // Each position writes only its own field of the copied record before SetCharacterData
            // and the save.
            switch (m_ePosition)
            {
                case EPosition.Accessory:   newCharaData.clothesIdFace = i_Id;      break;
                case EPosition.Tops:        newCharaData.clothesIdTops = i_Id;      break;
                case EPosition.Bottoms:     newCharaData.clothesIdBottoms = i_Id;   break;
            }

            // 保存
            saveMng.UserData.SetCharacterData(newCharaData);
			
			// セーブ
            saveMng.SaveUserData();
		}
	}

	/// -------------------------------------------------
	/// プレイヤー管理ドロップダウン
	/// -------------------------------------------------
	public class CPlayerDropdown : CDropdown
	{
        /// <summary>
        /// Id_Auto equals the base InvalidId of -1, but this class overrides InvalidId to 0, so -1
        /// can be a real item id here.
        /// </summary>
        public const int Id_None    = 0;
        public const int Id_Auto    = -1;
        public const int Id_BotAuto = -2;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CPlayerDropdown(Dropdown i_Dropdown) : base(i_Dropdown)
		{
			// 登録
            this.OnItemSelected += OnItemSelectedCallback;
		}

        public override int InvalidId { get { return 0; } }
        /// <summary>
        /// This handler has no body, so a selection only reaches the other OnItemSelected
        /// subscribers.
        /// </summary>
        private void OnItemSelectedCallback(int i_Id)
        {
        }
    }

    /// <summary>
    /// マップ切り替え
    /// </summary>
    class CUseMapDropdown : CDropdown
    {
        public const int Id_None = 0;   // 起動しなかったときの初期値
        /// <summary>
        /// As with the other special ids, this is a valid item id here, since InvalidId is 0.
        /// </summary>
        public const int Id_UserMap = -2;   // ユーザーマップをつかう

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CUseMapDropdown(Dropdown i_Dropdown) : base(i_Dropdown)
        {
            // 登録
            this.OnItemSelected += OnItemSelectedCallback;
        }

        public override int InvalidId { get { return 0; } }
        
        /// <summary>
        /// 使用するマップが決定された
        /// </summary>
        /// <param name="i_Id"></param>
        private void OnItemSelectedCallback(int i_Id)
        {
            // すべてのマップデータはアクセサ経由
            // ここでは行わない
        }
    }
}
