/*
 * One gacha category tab that rebuilds a list of machine units under a tree root from Hashtable
 * data. Open activates the object, engages the overlap and builds the list; Close releases the
 * overlap and deactivates. SetGachaList replaces the data and rebuilds only while the object is
 * active, otherwise the next Open builds it. Each unit is cloned from a template and receives this
 * category through its data. FindListUnit looks units up by MachineID.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

// 各ガチャカテゴリのベースとなるクラス

public class CGacha_BaseCategory : CGacha_ServerAccess
{
    [SerializeField]
    private GameObject m_ListUnit; //リスト操作

    [SerializeField]
    private Transform m_TreeRoot; //どこで生成？

    [SerializeField]
    private CGacha_OverlapObject m_Overlap; 

    //=========================

    //ガチャマシーン一覧表示用のデータ
    protected List<Hashtable> m_MachineList = new List<Hashtable>();

    protected int m_TmpMachineID; //リストタッチ時用に一時保存しておく場所

    //============================================================

    public virtual void Open()
    {
        gameObject.SetActive(true);

        if (m_Overlap)
        {
            m_Overlap.OnOverlap();
        }

        OpenGachaList();
    }

    public virtual void Close()
    {
        if (m_Overlap)
        {
            m_Overlap.OnRelease();
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    ///　ガチャのリストを渡す
    /// </summary>
    public virtual void SetGachaList(List<Hashtable> list)
    {
        // The reference is stored, not copied, so later edits to the caller's list show up in the
        // next rebuild.
        m_MachineList = list;

        if (gameObject.activeSelf)
        {
            OpenGachaList();
        }
    }

    /// <summary>
    ///　プロパティが外から生成したデータを読み込む
    /// </summary>
    protected virtual void OpenGachaList()
    {
        // Missing root or template means no rebuild, and old units stay in place.
        if (!m_TreeRoot || !m_ListUnit)
        {
            return;
        }

        // 初期化
        for (int i = m_TreeRoot.childCount - 1; i >= 0; i--)
        {
            Destroy(m_TreeRoot.GetChild(i).gameObject);
        }

        m_MachineList.ForEach((data) =>
        {
            // The returned object is ignored; entries whose clone lacks a CGacha_ListUnit are
            // simply left out.
            CreateGachaListUnit(data);
        });
    }

    /// <summary>
    /// ガチャのリストユニットを作る。
    /// </summary>
    protected GameObject CreateGachaListUnit(Hashtable data){

        // The template must carry CGacha_ListUnit; the clone is created unparented and moved under
        // the tree root below.
        GameObject unit = Instantiate(m_ListUnit);
        CGacha_ListUnit listUnit = unit.GetComponent<CGacha_ListUnit>();

        //リストユニットがない
        if (!listUnit)
        {
            Destroy(unit);
            return null;
        }

        // The clone is activated explicitly, so the template itself may sit inactive in the scene.
        unit.SetActive(true);

        //ルートデータを渡しておく
        data["root"] = this;

        //　ガチャリストのデータを更新して中身を設定
        listUnit.SetData(data);

        //　生成したものの基本設定
        unit.transform.SetParent(m_TreeRoot);
        // SetParent keeps world transform by default, which can change local scale, so scale is
        // reset to one.
        listUnit.transform.localScale = Vector3.one;

        return unit;
    }
    
    /// <summary>
    /// ガチャマシーンのボックスを取得する
    /// </summary>
    /// <returns>The list unit.</returns>
    /// <param name="machineId">Machine identifier.</param>
    protected CGacha_ListUnit FindListUnit(int machineId){
            
        if(m_TreeRoot == null){
            return null;
        }

        //生成したオブジェクトを検索
        for (int i = 0; i < m_TreeRoot.childCount; i++)
            {
                // Linear scan that returns the first unit with a matching MachineID, or null if
                // none matches.
                CGacha_ListUnit listUnit = m_TreeRoot.GetChild(i).gameObject.GetComponent<CGacha_ListUnit> ();

                if (listUnit != null)
                {
                    if (listUnit.MachineID == machineId)
                    {
                        return listUnit ;
                    }
                }
            }

        return null;
    }

}
