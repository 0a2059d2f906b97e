/*
 * Fills one field object row in the item box list from the user's field object data. The data is
 * kept in m_FieldObjData, and its field object definition is looked up by id. When both exist, the
 * row shows the name, main parameter caption and value, and parameter text. Otherwise it is
 * blanked with empty strings and the values GetMainParamData gives for a null definition.
 */
using UnityEngine;
using UnityEngine.UI;

public class CUIListItem_ItemBoxFieldObj : AUIListItem_FieldObj
{
    private IUserFieldObjectData m_FieldObjData;
    public void SetupContents( IUserFieldObjectData i_Data )
    {
        //フィールドオブジェクトのデータ
        m_FieldObjData        = i_Data;
        // The lookup is skipped for null data, so either missing data or a missing definition
        // leads to the blank branch.
        IFieldObjectDef fdObjDef
            = (i_Data != null)
            ? CResourceManager.Instance.DB.GetFieldObjectDef (m_FieldObjData.FieldObjectId)
            : null;

        if( m_FieldObjData != null && fdObjDef != null )
        {
            //名前
            SetName(fdObjDef.Name);
            //貼り付け可能数
            int level = 0;
            // Level 0 is passed to both GetMainParamData and MakeParamsText, so the caption, value
            // and text all describe the same level.
            string mainParamCaption;
            string mainParamLeftLabel;
            float mainParamValue;
            GetMainParamData(fdObjDef, level, out mainParamCaption, out mainParamLeftLabel, out mainParamValue);
            SetMainParamCaption(mainParamCaption, mainParamLeftLabel);
            SetMainParamValue(mainParamValue);
            //パラメータ表示部分はアイテムボックス一覧側パネルに限り追加情報も文字で表示
            SetParamsText(MakeParamsText(fdObjDef, level));
        }
        else
        {
            // Cleared here as well, so a row whose definition was not found keeps no data.
            m_FieldObjData = null;

            //名前
            SetName(string.Empty);
            //貼り付け可能数
            string mainParamCaption;
            string mainParamLeftLabel;
            float mainParamValue;
            GetMainParamData(null, 0, out mainParamCaption, out mainParamLeftLabel, out mainParamValue);
            SetMainParamCaption(mainParamLeftLabel, mainParamLeftLabel);
            SetMainParamValue(mainParamValue);
            //パラメータ表示部分はアイテムボックス一覧側パネルに限り追加情報も文字で表示
            SetParamsText(string.Empty);
        }
    }
}
