// Stand-in for the BepInEx mod loader: plugin attribute, base class, settings file and logger.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string GUID, Name;

        /// <summary>
        /// The version argument is dropped here, unlike BepInEx, which keeps it as the plugin's
        /// Version.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Directory.CreateDirectory("BepInEx/config");
            Config = new ConfigFile($"BepInEx/config/{info.GUID}.cfg");
            Logger = new ManualLogSource { Name = info.Name };
        }

        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }
    }

    public class ManualLogSource
    {
        public string Name;

        public void LogInfo(object data) => Console.WriteLine($"[Info: {Name}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T>
    {
        public T Value;
    }

    // Lines of "[Section]", "## description" and "Key = value".
    public class ConfigFile
    {
        private readonly string _path;

        public ConfigFile(string path) => _path = path;

        /// <summary>
        /// Rereads the file on every Bind, unlike BepInEx, which loads it when the ConfigFile is
        /// built; the tests rely on this.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var lines = new List<string>(File.Exists(_path) ? File.ReadAllLines(_path) : new string[0]);
            if (!lines.Contains($"[{section}]")) lines.Add($"[{section}]");
            int end = lines.IndexOf($"[{section}]") + 1;
            for (; end < lines.Count && !lines[end].StartsWith("["); end++)
            {
                string[] pair = lines[end].Split('=');
                if (pair.Length == 2 && pair[0].Trim() == key)
                    return new ConfigEntry<T> { Value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture) };
            }
            lines.InsertRange(end, new[] { "## " + description, $"{key} = {Convert.ToString(defaultValue, CultureInfo.InvariantCulture)}" });
            File.WriteAllLines(_path, lines);
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}
