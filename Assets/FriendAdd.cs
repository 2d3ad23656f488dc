/*
 * Runs a friend search panel. Each enable searches with an empty name, and the find button
 * searches with the typed text. Each search first clears the previous results and stops any
 * running display. It then posts CSAskFindFriend with the Base64-encoded name. On success it
 * parses friendList into LadiesFriendInfo records and starts ShowFriendObjList, which fills the
 * grid one entry at a time. friendObj itself shows the first result, and clones show the rest; the
 * clones are destroyed by the next search.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

public class FriendAdd : MonoBehaviour
{
    public UIButton findBtn;

    public UIButton closeBtn;

    public UIGrid uiGrid;

    public UIInput input;

    public GameObject friendObj;

    private List<GameObject> FriendObjList = new List<GameObject>();

    private List<LadiesFriendInfo> mFriendList = new List<LadiesFriendInfo>();

    void Start()
    {
        findBtn.SetClickEvent(FindEvent);
        closeBtn.SetClickEvent(CloseEvent);
    }

    private void FindFriend(string name)
    {
        // Stopped by name, matching how it is started, so entries from an earlier search stop
        // appearing once the lists are reset.
        StopCoroutine("ShowFriendObjList");
        for (int i = 0; i < FriendObjList.Count; i++)
        {
            Destroy(FriendObjList[i]);
        }
        FriendObjList.Clear();
        mFriendList.Clear();
        // The template is hidden until the first new result arrives; an empty result leaves it
        // hidden.
        friendObj.SetActive(false);

        var tempScroll =  uiGrid.transform.parent.GetComponent<UIScrollView>();
        if (tempScroll != null)
        {
            // Resets the vertical scroll bar value to 0 for the new result list.
            tempScroll.verticalScrollBar.value = 0;
        }

        var info = new CSAskFindFriend();
        info.name = Base64Util.Encode(name);
        UnityHttpHelper.InStance().Post( info, 10000, (JObject resp) =>
        {
            int result = (int)resp["result"];
            if (result == (int)E_EACT.E_EACT_SUCCEED)
            {
                LadiesFriendInfo tempFriend = null;
                JArray list = JArray.Parse(resp["friendList"].ToString());
                for (int i = 0; i < list.Count;i++ )
                {
                    tempFriend =  new LadiesFriendInfo();
                    tempFriend.oid = list[i]["oid"].ToString();
                    tempFriend.name = list[i]["name"].ToString();
                    tempFriend.img = list[i]["img"].ToString();
                    tempFriend.avt = list[i]["avt"].ToString();
                    // These numeric fields are parsed with int.Parse, so a non-numeric value
                    // throws inside the response callback.
                    tempFriend.vip = int.Parse(list[i]["vip"].ToString());
                    tempFriend.day = int.Parse(list[i]["day"].ToString());
                    tempFriend.newer = int.Parse(list[i]["newer"].ToString());
                    mFriendList.Add(tempFriend);
                }

                StartCoroutine("ShowFriendObjList");
            }
            else
            {
                // Any non-success result is only shown as a notice, and the grid stays empty.
                GameData.ShowNotice(result);
            }
        });

    }

    private void OnEnable()
    {
        FindFriend(string.Empty);
    }

    System.Collections.IEnumerator ShowFriendObjList()
    {
        // Waits half a second, then 0.05 seconds plus 0.02 seconds per entry. For example, ten
        // results take about 0.5 + 10 × 0.07 = 1.2 seconds to finish.
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < mFriendList.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            if (i == 0)
            {
                // The first result reuses friendObj. It is not added to FriendObjList, so later
                // searches hide it instead of destroying it.
                friendObj.SetActive(true);
                var tempInfo = friendObj.GetComponent<FriendInfo>();
                yield return new WaitForSeconds(0.02f);             
                uiGrid.Reposition();
                tempInfo.SetInfo(mFriendList[i]);
            }else{
                var obj = (GameObject)Instantiate(friendObj);
                FriendObjList.Add(obj);
                obj.SetActive(true);
                obj.transform.parent = uiGrid.transform;
                obj.transform.localScale = Vector3.one;
                // Each clone is placed at local x = 1000 until the grid's Reposition moves it into
                // its slot.
                obj.transform.localPosition = Vector3.right * 1000;
                var tempInfo = obj.GetComponent<FriendInfo>();
                yield return new WaitForSeconds(0.02f);
                uiGrid.Reposition();
                tempInfo.SetInfo(mFriendList[i]);
            }
        }

        
    }

    private void FindEvent(object obj)
    {
        FindFriend(input.value);
        // The input is cleared after the search has read its value.
        input.value = string.Empty;
        input.isSelected = false;
    }

    private void CloseEvent(object obj)
    {
        gameObject.SetActive(false);
    }
}
