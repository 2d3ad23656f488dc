// Game server stand-in: the friends (minimal: the friend list and the chat poll that the world map starts).
using Newtonsoft.Json.Linq;

namespace GameServerStub
{
    public static class Friends
    {
        public static void Register(GameServer server)
        {
            JObject s = server.State;
            // CSAskFetchFriendList: the player's friends as held
            server.Register(6201, req => new JObject { ["result"] = 2, ["friendList"] = s["friends"] });
            // CSAskLadiesChat: the unread messages {fname, txt}, handed out once
            server.Register(6202, req =>
            {
                JArray queue = (JArray)s["chats"];
                s["chats"] = new JArray();
                return new JObject { ["result"] = 2, ["chatQueue"] = queue };
            });
        }
    }
}
