/*
 * Tracks two lists of (category, id) flags: in the newed list, presence makes IsNew return false,
 * and in the known list, presence makes IsKnown return true. Add methods refuse an entry that is
 * already present, Remove methods delete every matching entry, and the int overloads widen ids to
 * long so both lists share one SFlag struct. The lists are saved as NewedList#...,KnownList#...,
 * with each flag written as category:id and terminated by '/'. ParseSaveDataString rebuilds each
 * list whose key it finds.
 */
using System.Collections.Generic;
using UniLinq;
using SmartFormat.Core.Extensions;

public class CUserNewKnownData {

    /// <summary>
    /// Categories are saved as their integer values, so renumbering a member changes which category
    /// older saved flags load into.
    /// </summary>
    public enum ECategory {
        Inivalid = 0,
        Weapon = 1,
        Clothes = 2,
        ChatMessage = 3,
        Character = 4,
        BaseMap = 5,
        Material = 6,
        Chip = 7,
        GachaTicket = 8,
        BoostItem = 9
    }

    struct SFlag {
        public ECategory eCategory;
        public long lId;

        /// <summary>
        /// Expects category:id text as written by MakeSaveDataString. For example, 3:42 becomes
        /// ChatMessage with id 42.
        /// </summary>
        public SFlag(string strSaveDataString){
            string[] strAry = strSaveDataString.Split( ':' );
            eCategory = (ECategory)strAry[0].ToInt();
            lId = strAry[1].ToLong();
        }

        public string MakeSaveDataString() {
            string strData = string.Empty;
            strData += ((int)eCategory).ToString();
            strData += ':';
            strData += lId.ToString();
            return strData;
        }

        public override bool Equals(object i_Obj){
            if (i_Obj == null || GetType() != i_Obj.GetType()) {
                return false;
            }

            SFlag rData = (SFlag)i_Obj;
            return ( eCategory == rData.eCategory && lId == rData.lId );
        }

        public override int GetHashCode(){
            return ( eCategory.GetHashCode() ^ lId.GetHashCode() );
        }
    }

    private List<SFlag> m_NewedList;
    private List<SFlag> m_KnownList;

    const string	Str_NewedList		= "NewedList";
    const string	Str_KnownList		= "KnownList";

//	--------------------------------------------------
    public CUserNewKnownData(){
        Clear();
    }

    public CUserNewKnownData(CUserNewKnownData i_Data){
        CopyFrom( i_Data );
    }

//	--------------------------------------------------
    public bool AddNewedList(ECategory eCategory, int iId){
        return AddNewedList(eCategory, (long)iId);
    }

    public bool AddNewedList(ECategory eCategory, long lId){
        if (ExistsNewedList(eCategory, lId) == false){
            var flag = new SFlag();
            flag.eCategory = eCategory;
            flag.lId = lId;
            m_NewedList.Add(flag);
            return true;
        }
        return false;
    }

    public bool RemoveNewedList(ECategory eCategory, int iId){
        return RemoveNewedList(eCategory, (long)iId);
    }
    public bool RemoveNewedList(ECategory eCategory, long lId){
        return m_NewedList.RemoveAll((SFlag data) =>{
            return (data.eCategory == eCategory && data.lId == lId);
            }) > 0;
    }

    public bool IsNew(ECategory eCategory, int iId){
        return IsNew(eCategory, (long)iId);
    }

    /// <summary>
    /// Returns true when the pair is absent from m_NewedList. A freshly cleared instance therefore
    /// reports every item as new until AddNewedList records it.
    /// </summary>
    public bool IsNew(ECategory eCategory, long lId){
        return !ExistsNewedList(eCategory, lId);
    }

    private bool ExistsNewedList(ECategory eCategory, long lId){
        return m_NewedList.Exists((SFlag data) =>{
            return (data.eCategory == eCategory && data.lId == lId);
        });
    }
    /// <summary>
    /// Known-list methods take only int ids, which are widened to long for storage and comparison.
    /// Unlike the newed list, there is no long overload.
    /// </summary>
    public bool AddKnownList(ECategory eCategory, int iId ){
        if (!FindKnownList(eCategory, iId)){
            var flag = new SFlag();
            flag.eCategory = eCategory;
            flag.lId = iId;
            m_KnownList.Add(flag);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when at least one entry was removed. RemoveAll drops every duplicate, such as
    /// ones loaded from a saved string.
    /// </summary>
    public bool RemoveKnownList(ECategory eCategory, int iId){
        return m_KnownList.RemoveAll((SFlag data) =>{
            return (data.eCategory == eCategory && data.lId == iId);
            }) > 0;
    }

    public bool IsKnown(ECategory eCategory, int iId){
        return FindKnownList(eCategory, iId);
    }

    private bool FindKnownList(ECategory eCategory, int iId){
        return m_KnownList.Exists((SFlag data) =>{
            return (data.eCategory == eCategory &&　data.lId == iId);
        });
    }
//	--------------------------------------------------
    public void Clear() {
        m_NewedList = new List<SFlag>();
        m_KnownList = new List<SFlag>();
    }

    public void CopyFrom( CUserNewKnownData i_Data ) {
        if ( i_Data != null ) {
            // New lists are built from the source, and SFlag is a struct, so later changes to
            // either instance don't affect the other.
            m_NewedList = new List<SFlag>(i_Data.m_NewedList);
            m_KnownList = new List<SFlag>(i_Data.m_KnownList);
        } else {
            Clear();
        }
    }

    public override bool Equals( object i_Obj ) {
        if ( i_Obj == null || GetType() != i_Obj.GetType() ) {
            return false;
        }

        CUserNewKnownData rData = ( CUserNewKnownData )i_Obj;

        bool exists = false;

        // Lists are compared as collections of equal length with order ignored. Each of the other
        // instance's flags must appear somewhere in this one.
        if (m_NewedList.Count != rData.m_NewedList.Count){
            return false;
        }
        foreach(var data in rData.m_NewedList){
            exists = false;
            foreach(var data2 in m_NewedList){
                if (data2.Equals(data)){
                    exists = true;
                    break;
                }
            }
            if (exists == false){
                return false;
            }
        }

        if (m_KnownList.Count != rData.m_KnownList.Count){
            return false;
        }
        foreach(var data in rData.m_KnownList){
            exists = false;
            foreach(var data2 in m_KnownList){
                if (data2.Equals(data)){
                    exists = true;
                    break;
                }
            }
            if (exists == false){
                return false;
            }
        }

        return true;
    }

    public override int GetHashCode() {
        return ( m_NewedList.GetHashCode() ^
                    m_KnownList.GetHashCode()
        );
    }

//	--------------------------------------------------
    public string MakeSaveDataString() {
        string strData = string.Empty;
        // Every flag is followed by '/'. Flags 3:42 and 6:7 in the newed list with none known give
        // NewedList#3:42/6:7/,KnownList#.
        strData += Str_NewedList + "#";
        foreach(var data in m_NewedList){
            strData += data.MakeSaveDataString();
            strData += '/';
        }
        strData += ',';
        strData += Str_KnownList + "#";
        foreach(var data in m_KnownList){
            strData += data.MakeSaveDataString();
            strData += '/';
        }

        return strData;
    }

    public bool ParseSaveDataString( string i_Str ) {
        if ( !string.IsNullOrEmpty( i_Str ) ) {
            bool parseData = false;
            string[] strAry = i_Str.Split( ',' );
            foreach ( string strData in strAry ) {
                string[] strKeyValue = strData.Split( '#' );
                if ( strKeyValue.Length != 2 ) {
                    continue;
                }
                if ( strKeyValue[0] == Str_NewedList ) {
                    // Splitting on '/' leaves an empty trailing segment from the final terminator,
                    // which the IsNullOrEmpty check skips. Each list is emptied only when its own
                    // key is present.
                    var strAyy = strKeyValue[1].Split('/');
                    m_NewedList.Clear();
                    foreach (var strdata in strAyy){
                        if (!string.IsNullOrEmpty(strdata)){
                            m_NewedList.Add(new SFlag(strdata));
                        }
                    }
                } else if (strKeyValue[0] == Str_KnownList) {
                    var strAyy = strKeyValue[1].Split('/');
                    m_KnownList.Clear();
                    foreach (var strdata in strAyy){
                        if (!string.IsNullOrEmpty(strdata)){
                            m_KnownList.Add(new SFlag(strdata));
                        }
                    }
                }
            }

            // Any non-empty input returns true here, even one without either key. Only a null or
            // empty string clears both lists and returns false.
            if ( parseData == false )
                return true;
        }

        Clear();
        return false;
    }
}
