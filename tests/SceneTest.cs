using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game server stand-in on a free port with the sample data, then the
/// example's start: its settings, its scene, SetUserInfo, getFriendData and a frame.
/// </summary>
public abstract class SceneTest : IDisposable {
	protected const string Container = "FriendsContainer";
	protected const string MainTable = "FriendsContainer/ScrollPanel/FriendsMainTable";
	
	private readonly HttpListener server;

	protected SceneTest () {
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		string url = "http://127.0.0.1:" + port;
		server = GameServer.Start (port, "friends.json");
		// A new scene is a new program: the tabs' shared panel starts empty.
		typeof (FriendsTab).GetField ("displayedPanel", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, null);
		FriendsExample.Load (new[] { url, "42", "Me", "face_me", "11" });
	}

	public void Dispose () {
		server.Close ();
	}

	protected static GameObject Find (string path) {
		return FriendsExample.Find ("MFP Friends Panel/" + path);
	}

	protected static string Text (string path) {
		return Find (path).GetComponent<UILabel> ().text;
	}

	protected static bool Shown (string path) {
		return Find (path).activeInHierarchy;
	}

	/// <summary>Sends the message as a click or a button would, then runs a frame.</summary>
	protected static void Send (string path, string method = "OnClick") {
		Find (path).SendMessage (method, SendMessageOptions.RequireReceiver);
		Host.RunFrame ();
	}

	protected static JObject ServerState () {
		string body = null;
		HttpRequestService.sendRequest (new System.Collections.Generic.Dictionary<string, object> { ["cmd"] = "getFriendData" }, reply => body = reply, null, "data");
		return JObject.Parse (body);
	}
}
