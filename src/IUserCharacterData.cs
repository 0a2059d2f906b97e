/*
 * User character state: character and four clothes ids, exp and level, a weapon slot count, a
 * reinforce begin and end date pair, and the definition plus current-level parameters. Weapons,
 * clothes and chat messages each pair local setters or getters with a Send method. Each Send
 * method takes an Action<bool> callback and a MonoBehaviour receiver. Weapon and chat access is by
 * slot index, while clothes are set as a whole CClothesSet.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IUserCharacterData
{
    int CharacterId                             { get; }
    uint Exp                                    { get; }
    int ClothesIdTops                           { get; }
    int ClothesIdBottoms                        { get; }
    int ClothesIdHead                           { get; }
    int ClothesIdFace                           { get; }
    int WeaponSlotCount                         { get; }
    DateTime ReinforceBeginDate                 { get; }
    DateTime ReinforceEndDate                   { get; }
    int Level                                   { get; }

    long GetWeaponBelongingId(int i_Slot);
    int GetChatMessageId(int i_Slot);

    /// <summary>
    /// The state is judged against a time the caller supplies, next to the ReinforceBeginDate and
    /// ReinforceEndDate pair.
    /// </summary>
    EReinforceState CheckReinforceState(DateTime i_Now);

    List<int> CreateClothesIdList();

    ICharacterDef Def                           { get; }
    ICharacterPerfParams NowLevelParam          { get; }

    /// <summary>
    /// Returns a bool result, whereas the remove counterpart returns nothing.
    /// </summary>
    bool SetEquipWeapoon(int i_Slot, IUserWeaponData weaponData);
    void RemoveEquipWeapoon(int i_Slot);
    bool IsLastEquip(int i_Slot);
    void SendWeaponData(System.Action<bool> callback, MonoBehaviour receiveObj);
    /// <summary>
    /// Reverse lookup from a weapon belonging id to the slot index that holds it.
    /// </summary>
    int GetSlotIndexFromBelongingId(long BelongingId);
    IUserWeaponData GetWeaponDataFromSlot(int i_Slot);

    /// <summary>
    /// Clothes are applied as one CClothesSet rather than slot by slot.
    /// </summary>
    void SetEquipClothes(CClothesSet def);
    void SendClothesData(System.Action<bool> callback, MonoBehaviour receiveObj);

    IUserChatMessageData GetChatDataFromSlot(int i_Slot);
    void SetChatData(int i_Slot, IUserChatMessageData chatData);
    void SendChatData(System.Action<bool> callback, MonoBehaviour receiveObj);
}
