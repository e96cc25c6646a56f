// Stand-in for the BepInEx 5 mod loader: only what the plug-in calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
	public class BepInPlugin : Attribute
	{
		public string GUID;

		public BepInPlugin(string guid, string name, string version) => GUID = guid;
	}

	public class BaseUnityPlugin : MonoBehaviour
	{
		public ConfigFile Config { get; }

		protected BaseUnityPlugin() => Config = new(((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).GUID + ".cfg");
	}
}

namespace BepInEx.Configuration
{
	public class ConfigEntry<T>(T value)
	{
		public T Value { get; set; } = value;
	}

	public class ConfigFile(string path)
	{
		private readonly Dictionary<string, object> entries = new();

		/// <summary>
		/// Entries are keyed by key alone, and the section is never written, unlike BepInEx, which
		/// keys entries by section and key and writes section headers.
		/// </summary>
		public ConfigEntry<T> Bind<T>(string section, string key, T value)
		{
			if (!entries.TryGetValue(key, out var entry))
			{
				var line = File.Exists(path) ? File.ReadAllLines(path).FirstOrDefault(l => l.Split('=')[0].Trim() == key) : null;
				if (line is null)
					File.AppendAllText(path, $"{key} = {Convert.ToString(value, CultureInfo.InvariantCulture)}\n");
				else
					value = (T)Convert.ChangeType(line.Split('=')[1].Trim(), typeof(T), CultureInfo.InvariantCulture);
				entries[key] = entry = new ConfigEntry<T>(value);
			}
			return (ConfigEntry<T>)entry;
		}
	}
}

namespace BepInEx.Logging
{
	public static class Logger
	{
		public static List<ManualLogSource> Sources { get; } = new();
	}

	public class ManualLogSource(string name)
	{
		private void Log(string level, object data)
		{
			if (Logger.Sources.Contains(this))
				Console.WriteLine($"[{level}:{name}] {data}");
		}

		public void LogInfo(object data) => Log("Info", data);

		public void LogWarning(object data) => Log("Warning", data);

		public void LogDebug(object data) => Log("Debug", data);
	}
}
