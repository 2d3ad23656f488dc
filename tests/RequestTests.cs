/*
 * Sends single requests through UnityHttpHelper, either to the GameServer or to a bare TCP
 * listener. The tests check the small loading panel, the decoded reply handed to the callback, and
 * the network-error window with its retry and cancel buttons. Started lets the world map's own
 * requests finish before a test stops the server. FakeServer repoints the game host at a listener
 * that sends a fixed reply after a delay, to force timeouts and undecodable replies.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RequestTests
{
    static Game Started()
    {
        Game game = OnMap();
        Engine.Run(1f, true);   // the world map's entry requests are answered before the server is stopped
        return game;
    }

    [Fact]
    public void RequestGoesOutAsBase64JsonAndTheReplyComesBackDecoded()
    {
        using (Game game = Started())
        {
            JObject reply = null;
            CSAskLadyInfo req = new CSAskLadyInfo();
            req.uid = "tester";
            UnityHttpHelper.InStance().Post(req, 10000, resp => reply = resp);
            // The loading panel is up as soon as Post returns, before any frame runs, and it is
            // hidden once the reply arrives.
            Assert.True(Program.Find("Panel-SmallLoading").activeSelf);
            game.Until(() => reply != null, "the reply");
            Assert.Equal("丽丽", (string)reply["name"]);
            Assert.False(Program.Find("Panel-SmallLoading").activeSelf);
        }
    }

    [Fact]
    public void ServerDownOpensTheNetworkErrorAndRetryGoesThroughOnceItIsBack()
    {
        using (Game game = NameScreen())
        {
            // The port is kept so the server can be restarted where game.example still points.
            int port = int.Parse(Engine.Hosts["game.example"].Split(':')[1]);
            game.Server.Stop();
            game.Type("Panel-UserName/m_UserNameLabel", "丽丽");
            game.Click("Panel-UserName/Btn_Commit");
            game.Until(() => Shown("Panel-CueWindow"), "the network error");
            Assert.Equal("网络通讯异常", game.Text("Panel-CueWindow/m_Label_Text"));
            Assert.Equal("重试", game.Text("Panel-CueWindow/m_Button_OK/m_Label_OK"));
            Assert.False(Shown("Panel-SmallLoading"));
            game.Server.Start(port);
            // Retry resends the name request to the restarted server, which stores the name and
            // lets sign-in reach the map.
            game.Click("Panel-CueWindow/m_Button_OK");
            game.Until(() => Shown("Panel-WorldMapWindow"), "the world map");
            Assert.Equal("丽丽", (string)game.Server.State["name"]);
        }
    }

    [Fact]
    public void CancelDropsTheFailedRequest()
    {
        using (Game game = Started())
        {
            game.Server.Stop();
            bool answered = false;
            UnityHttpHelper.InStance().Post(new CSAskLadyInfo { uid = "tester" }, 10000, resp => answered = true);
            game.Until(() => Shown("Panel-CueWindow"), "the network error");
            game.Click("Panel-CueWindow/m_Button_Cancel");
            // Half a second of frames gives a dropped request time to call back, so the callback
            // must still be unset afterwards.
            Engine.Run(0.5f, false);
            Assert.False(answered);
            Assert.False(Program.Find("Panel-CueWindow").activeSelf);
        }
    }

    /// <summary>A server on this machine that answers every request with the given text, after a delay.</summary>
    static void FakeServer(Game game, string answer, int delayMs)
    {
        // Port 0 lets the system pick a free port, and the host map is then pointed at that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Engine.Hosts["game.example"] = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                // The request is read once and never parsed. The listener serves this single
                // connection and then stops.
                client.GetStream().Read(new byte[4096], 0, 4096);
                Thread.Sleep(delayMs);
                byte[] body = Encoding.ASCII.GetBytes(answer);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                // A write can fail once the game has given up and closed the socket, as in the
                // timeout case, so that error is ignored.
                try { client.GetStream().Write(head, 0, head.Length); client.GetStream().Write(body, 0, body.Length); } catch (System.IO.IOException) { }
            }
            listener.Stop();
        }) { IsBackground = true }.Start();
    }

    [Fact]
    public void TimeoutAndUndecodableRepliesOpenTheNetworkError()
    {
        using (Game game = Started())
        {
            // The reply is valid Base64 JSON but comes 3000 ms late against a 300 ms timeout, so
            // the game logs a timeout instead of a reply.
            FakeServer(game, Base64Util.Encode("{\"result\":2}"), 3000);
            bool answered = false;
            UnityHttpHelper.InStance().PostLit(new CSAskLadyInfo(), 300, resp => answered = true);
            game.Until(() => Shown("Panel-CueWindow"), "the timeout");
            Assert.Contains("Error: 请求失败:timeout", Engine.Log);
            game.Click("Panel-CueWindow/m_Button_Cancel");

            // This answer is not valid Base64, so it arrives in time but fails to decode, and
            // neither callback ever runs.
            FakeServer(game, "not base64!", 0);
            UnityHttpHelper.InStance().PostLit(new CSAskLadyInfo(), 10000, resp => answered = true);
            game.Until(() => Shown("Panel-CueWindow"), "the decode error");
            Assert.Contains("Error: 请求失败:decodeerror", Engine.Log);
            Assert.False(answered);
        }
    }
}
