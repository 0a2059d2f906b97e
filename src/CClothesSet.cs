/*
 * Holds what a character is wearing in four slots: tops, bottoms, head accessory and face
 * accessory. SetDef places each definition by its position; combined positions fill one slot and
 * clear the slot they cover, and an optional callback reports each (removed, added) pair. GetDef
 * and CheckConflict treat a tops def whose position includes Bottoms, and a head def that includes
 * AccessoryFace, as also filling the covered slot. Enumeration yields only the filled slots in a
 * fixed order. Merge builds a copy of a base set and fills its gaps from a second set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 保有装備群
/// </summary>
public class CClothesSet : IEnumerable<IClothesDef> {
    /// <summary>
    /// This slot also holds TopsAndBottoms and All defs, which then count as occupying the bottoms
    /// slot too.
    /// </summary>
    private IClothesDef m_DefTops = null;           ///<summary>トップス    </summary>
    private IClothesDef m_DefBottoms = null;        ///<summary>ボトムス    </summary>
    /// <summary>
    /// This slot also holds AccessoryAll defs, which GetDef then returns for face queries.
    /// </summary>
    private IClothesDef m_DefAccessoryHead = null;  ///<summary>アクセサリ頭</summary>
    private IClothesDef m_DefAccessoryFace = null;  ///<summary>アクセサリ顔</summary>

    public CClothesSet() {
    }

    /// <summary>
    /// Copies the four references, so both sets share the same def objects; a null source gives an
    /// empty set.
    /// </summary>
    public CClothesSet(CClothesSet i_Src) {
        if(i_Src != null) {
            m_DefTops = i_Src.m_DefTops;
            m_DefBottoms = i_Src.m_DefBottoms;
            m_DefAccessoryHead = i_Src.m_DefAccessoryHead;
            m_DefAccessoryFace = i_Src.m_DefAccessoryFace;
        }
    }

    /// <summary>トップス    </summary>
    public IClothesDef DefTops { get { return m_DefTops; } }
    /// <summary>ボトムス    </summary>
    public IClothesDef DefBottoms { get { return m_DefBottoms; } }
    /// <summary>アクセサリ頭</summary>
    public IClothesDef DefAccessoryHead { get { return m_DefAccessoryHead; } }
    /// <summary>アクセサリ顔</summary>
    public IClothesDef DefAccessoryFace { get { return m_DefAccessoryFace; } }

    /// <summary>
    /// Yields in the fixed order tops, bottoms, head, face and skips empty slots, so between zero
    /// and four items come out; CreateDefList inherits this order.
    /// </summary>
    public IEnumerator<IClothesDef> GetEnumerator() {
        if(m_DefTops.IsNull() == false)
            yield return m_DefTops;
        if(m_DefBottoms.IsNull() == false)
            yield return m_DefBottoms;
        if(m_DefAccessoryHead.IsNull() == false)
            yield return m_DefAccessoryHead;
        if(m_DefAccessoryFace.IsNull() == false)
            yield return m_DefAccessoryFace;
    }

    /// <summary>
    /// Clears bottoms directly, without any callback.
    /// </summary>
    public void SetBottomNull() {
        m_DefBottoms = null;
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }

    /// <summary>
    /// Each asked slot conflicts when a def is worn there; a face accessory only in the isToshiaki pattern.
    /// </summary>
    public bool CheckConflict(EClothesPosition i_ePos, bool isToshiaki = false) {
        // The requested flags are checked in turn, and the first occupied slot returns true.
        if(i_ePos.HasFlag(EClothesPosition.Tops) && m_DefTops.IsNull() == false)
            return true;

        if(i_ePos.HasFlag(EClothesPosition.Bottoms)) {
            if(m_DefBottoms.IsNull() == false)
                return true;
            // A one-piece top blocks the bottoms slot even when m_DefBottoms is empty.
            if(m_DefTops.IsNull() == false && m_DefTops.ClothesPosition.HasFlag(EClothesPosition.Bottoms))
                return true;
        }

        if(i_ePos.HasFlag(EClothesPosition.AccessoryFace) ) {
            if(isToshiaki)
                return true;    //闇鍋装備と衝突するパターン
        }

        if(i_ePos.HasFlag(EClothesPosition.AccessoryHead) && m_DefAccessoryHead.IsNull() == false) {
            return true;
        }

        return false;
    }

    public bool SetDef(IClothesDef i_Def) {
        return SetDef(i_Def, null);
    }

    /// <summary>
    /// 装備セット
    /// </summary>
    /// <param name="i_Def">装備定義</param>
    /// <param name="i_OnSetCallback">セットしたときの通知用コールバック。外すものと着けるものを通知する。</param>
    /// <returns></returns>
    public bool SetDef(IClothesDef i_Def, Action<IClothesDef, IClothesDef> i_OnSetCallback, EClothesPosition i_ClothesPosition=EClothesPosition.None) {
        // A null def or a None position is refused with false, and no slot changes.
        if(i_Def.IsNull() || i_Def.ClothesPosition == EClothesPosition.None)
            return false;

        // An explicit position overrides the def's own; the All case uses this to reuse the
        // TopsAndBottoms branch.
        if(i_ClothesPosition == EClothesPosition.None) {
            i_ClothesPosition = i_Def.ClothesPosition;
        }

        // Matches exact enum values rather than flags, so any combination not listed falls through
        // to default.
        switch(i_ClothesPosition) {
        case EClothesPosition.Tops: {  //トップス
                // The callback receives the old def, possibly null, before the slot is
                // overwritten.
                if(i_OnSetCallback != null)
                    i_OnSetCallback(m_DefTops, i_Def);

                m_DefTops = i_Def;
            }
            break;
        case EClothesPosition.Bottoms: {  //ボトムス
                if(i_OnSetCallback != null)
                    i_OnSetCallback(m_DefBottoms, i_Def);

                m_DefBottoms = i_Def;
            }
            break;
        // A one-piece replaces the top and empties the bottoms; existing bottoms are reported as
        // (old, null), e.g. replacing top A and bottoms B with C reports (A, C) then (B, null).
        case EClothesPosition.TopsAndBottoms: {  //上下つながり
                if(i_OnSetCallback != null) {
                    i_OnSetCallback(m_DefTops, i_Def);
                    if(m_DefBottoms.IsNull() == false) {
                        i_OnSetCallback(m_DefBottoms, null);
                    }
                }

                m_DefTops = i_Def;
                m_DefBottoms = null;
            }
            break;
        case EClothesPosition.AccessoryHead: { //アクセサリ頭
                if(i_OnSetCallback != null)
                    i_OnSetCallback(m_DefAccessoryHead, i_Def);

                m_DefAccessoryHead = i_Def;
            }
            break;
        case EClothesPosition.AccessoryFace: { //アクセサリ顔
                if(i_OnSetCallback != null)
                    i_OnSetCallback(m_DefAccessoryFace, i_Def);

                m_DefAccessoryFace = i_Def;
            }
            break;
        // Same pattern as the one-piece case: the head slot takes the def and a filled face slot
        // is reported as removed and cleared.
        case EClothesPosition.AccessoryAll: { //アクセサリ頭＆顔
                if(i_OnSetCallback != null) {
                    i_OnSetCallback(m_DefAccessoryHead, i_Def);
                    if(m_DefAccessoryFace.IsNull() == false) {
                        i_OnSetCallback(m_DefAccessoryFace, null);
                    }
                }

                m_DefAccessoryHead = i_Def;
                m_DefAccessoryFace = null;
            }
            break;
        // Tops and bottoms go through the one-piece branch with callbacks, while both accessories
        // are cleared without callbacks.
        case EClothesPosition.All: {  //全部
                this.SetDef(i_Def, i_OnSetCallback, EClothesPosition.TopsAndBottoms);
                m_DefAccessoryHead = m_DefAccessoryFace = null;
            }
            break;
        // Unhandled positions are logged with the def's id and name, and false is returned with
        // the set unchanged.
        default: {
                Debug.Log("Def.ClothesPosition が未対応のケースでした。case==" + i_Def.ClothesPosition + ", ID==" + i_Def.Id + Pb.PBStrBase.GetHex(i_Def.Id) + ", Name==" + i_Def.Name);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 装備リストセット
    /// </summary>
    /// <param name="i_Def">装備定義リスト</param>
    /// <returns></returns>
    public bool SetDef(List<IClothesDef> i_DefList) {
        return SetDef(i_DefList, null);
    }

    /// <summary>
    /// 装備リストセット（通知付き）
    /// </summary>
    /// <param name="i_Def">装備定義リスト</param>
    /// <param name="i_OnSetCallback">セットしたときの通知用コールバック。外すものと着けるものを通知する。</param>
    /// <returns></returns>
    public bool SetDef(List<IClothesDef> i_DefList, Action<IClothesDef, IClothesDef> i_OnSetCallback) {
        // A null list returns false; an empty list returns true.
        if(i_DefList == null)
            return false;

        // A failure does not stop the loop, so valid defs are still applied; when two defs use the
        // same slot, the later one wins. For three defs with one invalid, two are set and the
        // result is false.
        int nErrorCount = 0;
        foreach(var clothes in i_DefList) {
            if(this.SetDef(clothes, i_OnSetCallback, EClothesPosition.None) == false) {
                ++nErrorCount;
            }
        }

        return nErrorCount == 0;
    }

    /// <summary>
    /// ポジションに対応する装備定義を取得する
    /// </summary>
    /// <param name="i_ePos"></param>
    /// <returns></returns>
    public IClothesDef GetDef(EClothesPosition i_ePos) {
        // Flags are tested in the order tops, bottoms, head, face, so a mask containing Tops
        // returns the top regardless of its other bits.
        if(i_ePos.HasFlag(EClothesPosition.Tops)) {
            return m_DefTops;
        }
        else if(i_ePos.HasFlag(EClothesPosition.Bottoms)) {
            // A one-piece top answers a bottoms query even if a separate bottoms def is stored.
            if( m_DefTops.IsNull() == false && m_DefTops.ClothesPosition.HasFlag(EClothesPosition.Bottoms) )
                return m_DefTops;
            else
                return m_DefBottoms;
        }
        else if(i_ePos.HasFlag(EClothesPosition.AccessoryHead)) {
            return m_DefAccessoryHead;
        }
        else if(i_ePos.HasFlag(EClothesPosition.AccessoryFace)) {
            if(m_DefAccessoryHead.IsNull() == false && m_DefAccessoryHead.ClothesPosition.HasFlag(EClothesPosition.AccessoryFace))
                return m_DefAccessoryHead;
            else
                return m_DefAccessoryFace;
        }
        // Returned for None or for any mask with none of the four flags.
        return null;
    }

    /// <summary>
    /// 外す
    /// </summary>
    /// <param name="i_ePos"></param>
    /// <returns></returns>
    public bool Remove(EClothesPosition i_ePos) {
        return this.Remove(i_ePos, null);
    }

    /// <summary>
    /// Each cleared def is passed to the callback before its slot is emptied; the result is true if
    /// at least one slot was cleared.
    /// </summary>
    public bool Remove(EClothesPosition i_ePos, Action<IClothesDef> i_OnRemovedCallback) {
        int nCount = 0;

        if(i_ePos.HasFlag(EClothesPosition.Tops) && m_DefTops.IsNull() == false) {
            if(i_OnRemovedCallback != null)
                i_OnRemovedCallback(m_DefTops);
            m_DefTops = null;
            ++nCount;
        }

        if(i_ePos.HasFlag(EClothesPosition.Bottoms) && m_DefBottoms.IsNull() == false) {
            if(i_OnRemovedCallback != null)
                i_OnRemovedCallback(m_DefBottoms);
            m_DefBottoms = null;
            ++nCount;
        }

        // Accessories are cleared only on an exact match, so a mask that combines flags leaves
        // both accessory slots alone.
        if(i_ePos == EClothesPosition.AccessoryHead && m_DefAccessoryHead.IsNull() == false) {
            if(i_OnRemovedCallback != null)
                i_OnRemovedCallback(m_DefAccessoryHead);
            m_DefAccessoryHead = null;
            ++nCount;
        }

        if(i_ePos == EClothesPosition.AccessoryFace && m_DefAccessoryFace.IsNull() == false) {
            if(i_OnRemovedCallback != null)
                i_OnRemovedCallback(m_DefAccessoryFace);
            m_DefAccessoryFace = null;
            ++nCount;
        }

        return 0 < nCount;
    }

    public List<IClothesDef> CreateDefList() {
        var list = new List<IClothesDef>();
        foreach(var clothes in this)
            list.Add(clothes);

        return list;
    }

    /// <summary>
    /// The result starts as a copy of the base set. Each def from the second set is added only when
    /// the base has nothing at that position, and only tops, bottoms and one-piece defs are placed
    /// by the switch.
    /// </summary>
    public static CClothesSet Merge(CClothesSet i_BaseSet, CClothesSet i_ConcatSet, bool isToshiaki = false) {
        var setResult = new CClothesSet(i_BaseSet);

        if(i_ConcatSet != null) {
            foreach(var clothes in i_ConcatSet) {
                //ClothesPositionにて、AccessoryFace・AccessoryAllの両方に当てはまってしまう、
                //ラスボス装備（ClothesPosition==3）と闇鍋装備（ClothesPosition==8)の場合追加判別が必要
                if(clothes.ClothesPosition == EClothesPosition.AccessoryFace) {
                    // When the flag is set and the base has no face accessory, a face def from the
                    // second set is copied in; the switch has no face case, so it is not placed
                    // twice.
                    if(isToshiaki && i_BaseSet.DefAccessoryFace == null) {
                        setResult.m_DefAccessoryFace = clothes;
                    }
                }

                // The check is made against the base set, not the result. If the second set had
                // two defs for the same slot, the later one would overwrite the earlier. Example:
                // a base with only tops merged with tops plus bottoms keeps the base tops and
                // takes the bottoms.
                var defPresent = i_BaseSet.GetDef(clothes.ClothesPosition);

                if(defPresent != null)
                    continue;

                switch(clothes.ClothesPosition) {
                case EClothesPosition.Tops:
                    setResult.m_DefTops = clothes;
                    break;
                case EClothesPosition.Bottoms:
                    setResult.m_DefBottoms = clothes;
                    break;
                case EClothesPosition.TopsAndBottoms:
                    setResult.m_DefTops = clothes;
                    break;
                }
            }
        }

        // A top whose position includes every All flag clears both accessory slots, one
        // exact-match Remove call per slot.
        if(setResult.DefTops != null && setResult.DefTops.ClothesPosition.HasFlag(EClothesPosition.All)) {
            setResult.Remove(EClothesPosition.AccessoryFace);
            setResult.Remove(EClothesPosition.AccessoryHead);
        }

        return setResult;
    }
}
