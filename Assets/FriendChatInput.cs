/*
 * Drives a chat window with one friend. SetChatTarget clears the history, sets the header and
 * shows the friend's unread lines. It then clears that friend's unread entries in
 * FriendChatManager. Sending strips NGUI symbols from the input and posts the Base64-encoded text
 * with CSAskSendChat. On success it shows the sender name and text returned by the server and
 * empties the input.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// 窗口展开
/// </summary>
public class FriendChatInput : MonoBehaviour
{
    public UITextList textList;

    public UIInput mInput;

    public UIButton closeBtn;

    public UIButton sendBtn;

    public UILabel nameLab;

    private LadiesFriendInfo curInfo;

    void Start()
    {
        closeBtn.SetClickEvent(CloseEvent);
        sendBtn.SetClickEvent(OnSubmit);
    }

    void OnSubmit(object obj)
    {  
        if (textList != null)
        {
            // NGUI markup is removed first, so text made only of symbols sends nothing.
            var str = NGUIText.StripSymbols(mInput.value);
            if (!string.IsNullOrEmpty(str))
            {
                var info = new CSAskSendChat();
                // curInfo is set only by SetChatTarget, which must run before the first send.
                info.to = curInfo.oid;
                info.txt = Base64Util.Encode(str);
                UnityHttpHelper.InStance().Post(info, 10000, (JObject resp) =>
                {
                    int result = (int)resp["result"];
                    if (result != (int)E_EACT.E_EACT_SUCCEED)
                    {
                        GameData.ShowNotice(result);
                        return;
                    }
                    var name = resp["chat"]["fname"].ToString();
                    var temptxt = resp["chat"]["txt"].ToString();
                    // Shows the server's copy of the message in the sender's colour rather than
                    // the local input text.
                    AddText(name, temptxt, "[f37e45]", "[000000]");
                    mInput.value = string.Empty;
                    mInput.isSelected = false;
                });
            }
        }
    }

    public void SetChatTarget(LadiesFriendInfo _info,List<string> _ChatList)
    {
        textList.Clear();
        curInfo = _info;
        nameLab.text = "和<<" + NGUIText.StripSymbols(curInfo.name) + ">>对话中";
        // With a null list no lines are shown and the friend's unread entries are left in place.
        if(_ChatList != null)
        {
            for (int i = 0; i < _ChatList.Count; i++)
            {
                AddText(_info.name,_ChatList[i],"[6d9f32]", "[000000]");
            }
            // Cleared by friend name, the same key FriendChatManager uses when it stores the
            // sender's name.
            FriendChatManager.GetInit().ClearNoReadInfo(_info.name);
        }
    }

    public void AddText(string name,string text, string nameColor = "[6d9f32]", string textColor = "[000000]")
    {
        if (textList != null)
        {
            // Name and text are both stripped of NGUI symbols. For example, AddText("a", "hi")
            // adds "[6d9f32][a]: [000000]hi".
            textList.Add(nameColor + "[" + NGUIText.StripSymbols(name) + "]" + ": " + textColor + NGUIText.StripSymbols(text));
        }
    }
     

    private void CloseEvent(object obj)
    {
        gameObject.SetActive(false);
    }
}
