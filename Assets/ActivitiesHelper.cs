/*
 * Keeps activity records parsed from a JSON array, replaced wholesale by Initialize and looked up
 * by id through FindActivity.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivitiesHelper : Singleton<ActivitiesHelper>
{
    public List<ActivityCtx> mActivities = new List<ActivityCtx>();

    public ActivityCtx FindActivity(EAcitivityType tp)
    {
        for (int index = 0; index < this.mActivities.Count; index++)
        {
            if (this.mActivities[index].id == (int) tp)
            {
                return this.mActivities[index];
            }
        }
        // Returns the first match, or null when no entry has that id, so callers must check.
        return null;
    }

    public void Initialize(JToken resp)
    {
        this.mActivities.Clear();
        ActivityCtx item = null;
        JArray array = JArray.Parse(resp.ToString());
        // Every record starts at this single load time, and "end" is an offset in seconds, so an
        // end of 3600 gives now plus one hour.
        DateTime now = DateTime.Now;
        for (int i = 0; i < array.Count; i++)
        {
            item = new ActivityCtx();
            item.id = (int) array[i]["id"];
            int endSeconds = int.Parse(array[i]["end"].ToString());
            item.start = now;
            item.end = item.start.AddSeconds(endSeconds);
            item.flag = array[i]["flag"].ToString();
            this.mActivities.Add(item);
        }
    }
}
