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
		static Dictionary<string, string> entries;

		/// <summary>
		/// The file; setting it reads the values from the new file when they are next needed.
		/// </summary>
		public static string path
		{
			get
			{
				return file;
			}
			set
			{
				file = value;
				entries = null;
			}
		}

		/// <summary>
		/// The values, read from the file the first time (none if it is missing or unreadable).
		/// Each is stored as its type letter, a colon and the text: "i:3", "s:text".
		/// </summary>
		static Dictionary<string, string> Entries
		{
			get
			{
				if (entries == null)
				{
					try
					{
						entries = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file));
					}
					catch (Exception)
					{
					}
					entries ??= new Dictionary<string, string>();
				}
				return entries;
			}
		}

		/// <summary>
		/// The text stored under the key with that type letter, or null.
		/// </summary>
		static string Get(string key, char type)
		{
			string stored;
			if (Entries.TryGetValue(key, out stored) && stored.Length > 1 && stored[0] == type)
			{
				return stored.Substring(2);
			}
			return null;
		}

		static void Set(string key, char type, string value)
		{
			Entries[key] = type + ":" + value;
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, 'i');
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, 's') ?? defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, 's', value);
		}

		public static void DeleteKey(string key)
		{
			Entries.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Entries.Clear();
			Save();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(Entries));
		}
	}
}
