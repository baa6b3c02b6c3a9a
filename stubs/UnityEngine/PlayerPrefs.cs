// Stand-in for Unity's PlayerPrefs (the engine is not here): typed key/values kept in a JSON file, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".chessgame", "playerprefs.json");
		static Dictionary<string, string> data;

		public static string path { get { return file; } set { file = value; data = null; } }

		static Dictionary<string, string> Data
		{
			get
			{
				if (data == null)
				{
					try { data = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)); }
					catch (Exception) { }
					data ??= new Dictionary<string, string>();
				}
				return data;
			}
		}

		static string Get(string key, char type) { return Data.TryGetValue(key, out string v) && v.Length > 1 && v[0] == type ? v.Substring(2) : null; }
		static void Set(string key, char type, string value) { Data[key] = type + ":" + value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value); }
		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(Data));
		}
	}
}
