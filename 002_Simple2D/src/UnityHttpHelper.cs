using System;
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// Sends requests to the game server through the one WebClient and hands each decoded reply to its
/// callback. Post shows the small loading while it waits; PostLit doesn't. A failed request opens the
/// network-error window, whose Retry sends the same packet again.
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
        NetPacket packet = new NetPacket();
        packet.request = request;
        packet.timeout = timeout;
        packet.callback = callback;
        packet.loading = true;
        Send(packet);
    }

    public void PostLit(object request, int timeout, Action<JObject> callback, bool errorDialog = true)
    {
        NetPacket packet = new NetPacket();
        packet.request = request;
        packet.timeout = timeout;
        packet.callback = callback;
        packet.errorDialog = errorDialog;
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
        if (packet.loading)
            SmallLoading.GetInit().Close();
        DebugLogManager.LogError("请求失败:" + packet.error);
        if (packet.errorDialog)
            NetRequestManager.GetInit().AssumpsitEvent(packet);
    }
}
