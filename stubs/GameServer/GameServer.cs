// Plain stand-in for the game's server: one player's friend data, read from a JSON file, served on
// 127.0.0.1. POST /data with the request's JSON; its "cmd" chooses what is done.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class GameServer {
	/// <summary>dotnet run --project stubs/GameServer -- PORT DATA.json</summary>
	public static void Main (string[] args) {
		Start (int.Parse (args[0]), args[1]);
		Console.WriteLine ("Game server stand-in on http://127.0.0.1:" + args[0]);
		Thread.Sleep (Timeout.Infinite);
	}

	/// <summary>Serves on a background thread until the listener is closed.</summary>
	public static HttpListener Start (int port, string dataPath) {
		JObject state = JObject.Parse (File.ReadAllText (dataPath));
		HttpListener listener = new HttpListener ();
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
		listener.Start ();
		new Thread (() => {
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = listener.GetContext ();
				} catch (Exception) {
					return;
				}
				JObject reply = null;
				try {
					string body = new StreamReader (context.Request.InputStream).ReadToEnd ();
					if (context.Request.Url.AbsolutePath == "/data")
						lock (state)
							reply = Handle (state, JObject.Parse (body));
				} catch (JsonException) {
				}
				context.Response.StatusCode = reply == null ? 400 : 200;
				byte[] bytes = Encoding.UTF8.GetBytes (reply == null ? "bad request" : reply.ToString (Formatting.None));
				context.Response.OutputStream.Write (bytes, 0, bytes.Length);
				context.Response.Close ();
			}
		}) { IsBackground = true }.Start ();
		return listener;
	}

	/// <summary>The reply to one request, or null for a refused one (400).</summary>
	private static JObject Handle (JObject state, JObject request) {
		JArray messages = (JArray)state["friendMessages"];
		int giftsNum = (int)state["userGiftsNum"];
		int? id = Id (request["id"]);
		switch ((string)request["cmd"]) {
		case "getFriendData":
			return (JObject)state.DeepClone ();
		case "setUserInfo":
			state["userInfo"] = request["userInfo"];
			return new JObject ();
		case "deleteFriend":
			int? friendID = Id (request["friendID"]);
			Drop ((JArray)state["friends"], "id", friendID);
			Drop (messages, "friendID", friendID);
			return new JObject ();
		case "inviteFriend":
			int? invited = Id (request["friendID"]);
			if (invited == null)
				return null;
			Drop ((JArray)state["pushedFriends"], "id", invited);
			return new JObject ();
		case "acceptRequest":
		case "deleteRequest":
			JToken message = messages.FirstOrDefault (m => (int)m["id"] == id);
			if (message == null)
				return null;
			if ((string)request["cmd"] == "acceptRequest")
				Accept (state, message);
			message.Remove ();
			break;
		case "accpetAllRequests":
			foreach (JToken each in messages.ToList ()) {
				Accept (state, each);
				each.Remove ();
			}
			break;
		case "exchange":
			JToken gift = state["friendGifts"].FirstOrDefault (g => (int)g["id"] == id);
			if (gift == null || giftsNum < (int)gift["number"])
				return null;
			state["userGiftsNum"] = giftsNum - (int)gift["number"];
			return new JObject { ["userGiftsNum"] = state["userGiftsNum"] };
		default:
			return null;
		}
		JObject reply = new JObject { ["friendMessages"] = messages.DeepClone () };
		if ((int)state["userGiftsNum"] != giftsNum)
			reply["userGiftsNum"] = state["userGiftsNum"];
		return reply;
	}

	/// <summary>A friend's message (type not 0) brings one gift.</summary>
	private static void Accept (JObject state, JToken message) {
		if ((int)message["type"] != 0)
			state["userGiftsNum"] = (int)state["userGiftsNum"] + 1;
	}

	private static void Drop (JArray list, string key, int? id) {
		foreach (JToken item in list.Where (i => (int)i[key] == id).ToList ())
			item.Remove ();
	}

	/// <summary>An id sent as a number or as a string of digits; null for anything else.</summary>
	private static int? Id (JToken token) {
		JValue value = token as JValue;
		int id;
		return value != null && int.TryParse ((string)value, NumberStyles.None, CultureInfo.InvariantCulture, out id) ? id : (int?)null;
	}
}
