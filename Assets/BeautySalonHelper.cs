/*
 * Sends the chosen eye, mouth and accessory indexes to the server, and passes the raw reply to the
 * callback unchecked.
 */
using System;
using Newtonsoft.Json.Linq;

/// <summary>
/// 美容院:保存眼睛、嘴巴与饰品的选择。
/// </summary>
public class BeautySalonHelper : Singleton<BeautySalonHelper>
{
    public void OnAskChangeAvt(int eyes, int mouth, int adorn, Action<JObject> callback)
    {
        CSAskChangeAvt req = new CSAskChangeAvt();
        req.eyes = eyes;
        req.mouth = mouth;
        req.adorn = adorn;
        UnityHttpHelper.InStance().Post(req, 10000, callback);
    }
}
