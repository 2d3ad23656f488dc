/*
 * Animates a row of dots while enabled. Every half second it turns on the next point, and after
 * all are on the next tick hides them all and starts again. For example, three points show one,
 * two, then three dots and then none, a cycle of two seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendHaveMessage : MonoBehaviour
{
    public List<GameObject> PointList = new List<GameObject>();

    private int curIndex = 0;

    void OnEnable()
    {
        curIndex = 0;
        // Restarts from the first point on every enable; disabling cancels the timer.
        InvokeRepeating("UpdatePoint", 0, 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("UpdatePoint");
    }

    void UpdatePoint()
    {
        if (curIndex >= PointList.Count)
        {
            curIndex = 0;
            for (int i = 0; i < PointList.Count;i++ )
            {
                PointList[i].SetActive(false);
            }
        }
        else
        {

            for (int i = 0; i < PointList.Count; i++)
            {
                if (curIndex == i)
                {
                    PointList[i].SetActive(true);
                }
            }

            curIndex++;
        }
        
    
    }
    
}
