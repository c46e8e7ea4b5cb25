// Stand-in of UnityEngine.PlayerPrefs: a key/value store in memory; once EngineHost.UsePrefsFile names a file, it is read from it and Save() writes it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Only int and string values exist in this stub; Unity also stores floats and offers DeleteKey
	/// and DeleteAll.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_Path;

		internal static void Reset()
		{
			s_Values.Clear();
			s_Path = null;
		}

		// Lines "i|s <tab> key <tab> value", key and value escaped.
		internal static void UseFile(string path)
		{
			s_Values.Clear();
			s_Path = path;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), value = Unescape(parts[2]);
				switch (parts[0])
				{
					case "i": s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
					case "s": s_Values[key] = value; break;
				}
			}
		}

		internal static string[] Entries()
		{
			List<string> keys = new List<string>(s_Values.Keys);
			keys.Sort(System.StringComparer.Ordinal);
			List<string> lines = new List<string>();
			foreach (string key in keys)
				lines.Add(key + " = " + Text(s_Values[key]));
			return lines.ToArray();
		}

		static string Text(object v)
		{
			return System.Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		static string Escape(string s)
		{
			StringBuilder b = new StringBuilder();
			foreach (char c in s)
			{
				if (c == '\\') b.Append("\\\\");
				else if (c == '\t') b.Append("\\t");
				else if (c == '\n') b.Append("\\n");
				else if (c == '\r') b.Append("\\r");
				else b.Append(c);
			}
			return b.ToString();
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else b.Append(c);
			}
			return b.ToString();
		}

		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value ?? ""; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is string s ? s : defaultValue;
		}

		public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
		public static void Save()
		{
			// Until the host names a file, Save keeps values only in memory, whereas Unity writes
			// them to the platform's own storage.
			if (s_Path == null) return;
			List<string> lines = new List<string>();
			List<string> keys = new List<string>(s_Values.Keys);
			keys.Sort(System.StringComparer.Ordinal);
			foreach (string key in keys)
			{
				object v = s_Values[key];
				string kind = v is int ? "i" : "s";
				lines.Add(kind + "\t" + Escape(key) + "\t" + Escape(Text(v)));
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_Path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllLines(s_Path, lines);
		}
	}
}
