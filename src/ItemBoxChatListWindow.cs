/*
 * Two-step browser: first a list of the user's characters, then, once one is picked, the chat
 * messages the user has for that character, each with a voice play button. The character list is
 * rebuilt from save data every time it opens, and the chat list is rebuilt on every pick, with an
 * empty text shown when the character has no messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemBoxChatListWindow : MonoBehaviour
{
    [SerializeField]
    private ItemBoxChatCharacterListController charaListController;

    [SerializeField]
    private GameObject charaList;

    [SerializeField]
    private SelectChatListController dataListController;

    [SerializeField]
    private GameObject chatList;

    [SerializeField]
    private Image TitleImage;

    [SerializeField]
    private Text TitleName;

    [SerializeField]
    private GameObject EmptyText;

    private List<SelectChatListData> dataList;

    public void Open() {
        this.gameObject.SetActive(true);
        OpenCharaList();
    }

    /// <summary>
    /// キャラ一覧を表示する
    /// </summary>
    public void OpenCharaList() {
        // Character cue sheets are released each time the character list is rebuilt, and the chat
        // list is hidden again.
        CMonoSingleton<CAdxManager>.Instance.RemoveCueSheet_AllCharacter();
        charaList.SetActive(true);
        chatList.SetActive(false);
        var list = new List<IUserCharacterData>();
        // ユーザーデータからキャラデータを取得
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachCharacterData((IUserCharacterData data) => {
            list.Add(data);
            return true;
        });
        charaListController.SetDataList(list,true);
    }

    /// <summary>
    /// チャットノードボタンを押した時の処理
    /// </summary>
    /// <param name="node"></param>
    public void OnClickCharacterListNode(ItemBoxChatCharacterListNode node) {
        CMonoSingleton<CAdxManager>.Instance.PlaySysSE(CAdxManager.SeId_Ok);
        // The sound plays before this check, so a row without a definition still clicks but
        // changes nothing.
        if (node.CacheData == null || node.CacheData.Def == null) return;
        TitleName.text = node.CacheData.Def.Name;
        OpenChatList(node.CacheData.Def.CharaType);
    }

    /// <summary>
    /// チャットリストを表示する
    /// </summary>
    public void OpenChatList(ECharacter selectChara) {
        chatList.SetActive(true);
        var list = new List<SelectChatListData>();

        // ユーザーデータから選択したキャラのチャットデータを取得
        CMonoSingleton<CSaveDataManager>.Instance.UserData.ForEachChatMessageData((IUserChatMessageData data) => {
            // Messages without a definition are skipped, as are those for other characters.
            if(data.Def != null && data.Def.Character == selectChara) {
                list.Add(new SelectChatListData(data.Def));
            }
            return true;
        });
        EmptyText.gameObject.SetActive(list.Count <= 0);
        dataListController.SetDataList(list,true);
    }

    public void OnClickVoicePlayButton(SelectChatListNode node) {
        IChatMessageDef def = node.CacheData.Def;
        if (def == null) return;
        // Every playing voice is stopped first, so voices from earlier taps do not overlap.
        CMonoSingleton<CAdxManager>.Instance.StopVOICE_All(false);
        Debug.Log("VoiceID::"+def.CueId);
        // A CueId of 0 is replaced by the fixed cue 10018; any other id is played as it is.
        CMonoSingleton<CAdxManager>.Instance.PlayVOICE( def.CueId == 0 ? 10018 : def.CueId);
    }

    public void Close() {
        this.gameObject.SetActive(false);
    }

}
