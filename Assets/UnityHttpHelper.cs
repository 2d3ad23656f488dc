using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// Sends requests to the game server through the one WebClient and hands each decoded reply to its
/// callback. Post shows the small loading while it waits; PostLit only when its loading argument says so.
/// A failed request closes the small loading and opens the network-error window, whose Retry sends the
/// same packet again.
/// </summary>
public class UnityHttpHelper : Singleton<UnityHttpHelper>
{
    private Simple2D.WebClient GetClient()
    {
        Simple2D.WebClient client = Simple2D.WebClient.GetInstance();
        if (client == null)
        {
            client = new GameObject("WebClient").AddComponent<Simple2D.WebClient>();
            client.DirectUrl(ServerInfo.GetInit().ServerUrl);
        }
        return client;
    }

    public void Post(object request, int timeout, Action<JObject> callback)
    {
        PostLit(request, timeout, callback, true);
    }

    // loading: false where the caller shows its own small loading or none
    public void PostLit(object request, int timeout, Action<JObject> callback, bool loading = false)
    {
        NetPacket packet = new NetPacket();
        packet.request = request;
        packet.timeout = timeout;
        packet.callback = callback;
        packet.loading = loading;
        Send(packet);
    }

    public void Send(NetPacket packet)
    {
        packet.error = null;
        packet.response = null;
        if (packet.loading)
            SmallLoading.GetInit().Open(0f, false);
        GetClient().Request(packet);
    }

    public void OnNetRecvEvent(NetPacket packet)
    {
        if (packet.loading)
            SmallLoading.GetInit().Close();
        if (packet.callback != null)
            packet.callback(packet.response);
    }

    public void RaiseRequestError(NetPacket packet)
    {
        SmallLoading.GetInit().Close();
        DebugLogManager.LogError("请求失败:" + packet.error);
        NetRequestManager.GetInit().AssumpsitEvent(packet);
    }
}
