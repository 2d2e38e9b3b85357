using System;
using System.Collections.Generic;
using System.Net.Http;
using Prime31;

/// <summary>
/// Talks to the game's server: each request's parameters are POSTed as JSON to serverUrl/module.
/// </summary>
public class HttpRequestService {
	public static string serverUrl;
	public static string userID;
	private static readonly HttpClient client = new HttpClient ();

	/// <summary>
	/// A 2xx answer calls onSuccess with the body; anything else calls onFail with the reason.
	/// </summary>
	public static void sendRequest(Dictionary<string, object> requestParams, Action<string> onSuccess, Action<string> onFail, string module){
		string body = null;
		string error = null;
		try {
			HttpResponseMessage response = client.PostAsync (serverUrl + "/" + module, new StringContent (requestParams.toJson ())).Result;
			body = response.Content.ReadAsStringAsync ().Result;
			if (!response.IsSuccessStatusCode) {
				error = (int)response.StatusCode + " " + body;
			}
		} catch (Exception e) {
			error = e.GetBaseException ().Message;
		}

		if (error == null) {
			if (onSuccess != null) onSuccess (body);
		} else if (onFail != null) {
			onFail (error);
		}
	}

	public static string getUserID(){
		return userID;
	}
}
