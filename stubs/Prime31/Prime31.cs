// Small working replacement for Prime31's JSON helpers, handing on to Newtonsoft.Json.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Prime31 {
	public static class JsonExtensions {
		/// <summary>
		/// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt; and integers boxed ints;
		/// null where the text is no JSON object.
		/// </summary>
		public static Dictionary<string, object> dictionaryFromJson (this string json) {
			try {
				return ToObject (JToken.Parse (json)) as Dictionary<string, object>;
			} catch (JsonException) {
				return null;
			}
		}

		public static string toJson (this ICollection obj) {
			return JsonConvert.SerializeObject (obj);
		}

		private static object ToObject (JToken token) {
			switch (token.Type) {
			case JTokenType.Object:
				Dictionary<string, object> dic = new Dictionary<string, object> ();
				foreach (JProperty property in ((JObject)token).Properties ())
					dic[property.Name] = ToObject (property.Value);
				return dic;
			case JTokenType.Array:
				List<object> list = new List<object> ();
				foreach (JToken item in (JArray)token)
					list.Add (ToObject (item));
				return list;
			case JTokenType.Integer:
				return (int)token;
			default:
				return ((JValue)token).Value;
			}
		}
	}

	public class DTOBase {
		public static List<T> listFromJson<T> (string json) {
			return JsonConvert.DeserializeObject<List<T>> (json);
		}
	}
}
