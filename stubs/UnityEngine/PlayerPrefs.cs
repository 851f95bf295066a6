// Stand-in for the Unity engine: PlayerPrefs, kept in the file <Player.DataPath>/PlayerPrefs.txt
// (one entry a line: type letter i/f/s, tab, key, tab, value; backslash escapes for tab, newline and backslash).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string error) : base(error) { }
	}

	public sealed class PlayerPrefs
	{
		private static readonly object s_Lock = new object();
		private static Dictionary<string, object> s_Values;

		private static string FilePath { get { return Path.Combine(Player.DataPath, "PlayerPrefs.txt"); } }

		internal static void ResetCache() { lock (s_Lock) s_Values = null; }

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				string path = FilePath;
				if (!File.Exists(path)) return s_Values;
				foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]), value = Unescape(parts[2]);
					switch (parts[0])
					{
						case "i": int i; if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) s_Values[key] = i; break;
						case "f": float f; if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) s_Values[key] = f; break;
						case "s": s_Values[key] = value; break;
					}
				}
				return s_Values;
			}
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		private static void Write()
		{
			var sb = new StringBuilder();
			foreach (var kv in s_Values)
			{
				string type, value;
				if (kv.Value is int i) { type = "i"; value = i.ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float f) { type = "f"; value = f.ToString("R", CultureInfo.InvariantCulture); }
				else { type = "s"; value = (string)kv.Value; }
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Player.DataPath);
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}

		private static void Set(string key, object value)
		{
			if (key == null) throw new ArgumentNullException("key");
			// Every set, delete and clear rewrites the whole file at once. Unity keeps changes in
			// memory until Save or a normal quit.
			lock (s_Lock) { Values[key] = value; Write(); }
		}

		private static T Get<T>(string key, T defaultValue)
		{
			if (key == null) return defaultValue;
			lock (s_Lock)
			{
				object v;
				return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue;
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		// A null default reaches the engine as an empty string, as SetString's null does.
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue ?? ""); }
		public static string GetString(string key) { return Get(key, ""); }

		public static bool HasKey(string key)
		{
			if (key == null) return false;
			lock (s_Lock) return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (key == null) return;
			lock (s_Lock) { if (Values.Remove(key)) Write(); }
		}

		public static void DeleteAll()
		{
			lock (s_Lock) { Values.Clear(); Write(); }
		}

		public static void Save()
		{
			lock (s_Lock) { Dictionary<string, object> v = Values; Write(); }
		}
	}
}
