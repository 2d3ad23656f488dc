/*
 * Builds a ranking list of random length from generated names and numbers, and wires the close and
 * share buttons; Start binds the buttons and draws the list once.
 */
using UnityEngine;
using System.Collections.Generic;

public class SRankingWindows : MonoBehaviour {
    public UIButton closeBtn;
    public UIButton shareBtn;
    public UILabel shareLab;

    public GameObject RankingInfoObj;
    public Transform GridTran;
    List<GameObject> rankingObjList = new List<GameObject>();

    void Start()
    {
        closeBtn.SetClickEvent(CloseEvent);
        shareBtn.SetClickEvent(ShareEvent);
        UpdateRankingInfo();
    }

    /// <summary>
    /// Destroys the rows cloned by an earlier call, then draws a count from 5 to 19, since integer
    /// Random.Range excludes the maximum. Row 0 reuses the template object itself. Each later row
    /// is a clone parented under GridTran with unit scale and tracked in rankingObjList, so the
    /// next call destroys only clones and the template survives.
    /// </summary>
    public void UpdateRankingInfo()
    {
        for (int i = 0; i < rankingObjList.Count; i++)
        {
            Destroy(rankingObjList[i]);
        }
        rankingObjList.Clear();

        int n = Random.Range(5, 20);
        for (int i = 0; i < n; i++)
        {
            if (i==0)
            {
                RankingInfo info = RankingInfoObj.GetComponent<RankingInfo>();
                info.SetInfo(i+1, "小花花"+i, (i+1));
            }
            else
            {
                GameObject obj = (GameObject)Instantiate(RankingInfoObj);
                obj.transform.parent = GridTran;
                obj.transform.localScale = Vector3.one;

                RankingInfo info = obj.GetComponent<RankingInfo>();
                info.SetInfo(i + 1, "小花花" + i, (i + 1));
                rankingObjList.Add(obj);
            }
        }

        shareLab.text = "";
    }
    private void CloseEvent(object obj)
    {
        // Removes the window by its registered name rather than only deactivating it.
        Base.GetInit().DeleteWindow("Panel-SRanking");
    }

    private void ShareEvent(object obj)
    {
        ShareManager.GetInit().Share("S排行", "S排行", false, "http://www.gamestudio.example");
    }
}
