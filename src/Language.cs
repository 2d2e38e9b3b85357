using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The strings of Language.txt, KEY=text a line; an unknown key gives the key itself.
/// </summary>
public class Language {
	private static Dictionary<string, string> strings;

	public static string Get (string key) {
		if (strings == null) {
			strings = new Dictionary<string, string> ();
			foreach (string line in File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Language.txt"))) {
				int split = line.IndexOf ('=');
				if (split > 0) {
					strings[line.Substring (0, split)] = line.Substring (split + 1);
				}
			}
		}
		string text;
		return strings.TryGetValue (key, out text) ? text : key;
	}
}
