// Stand-in for BepInEx, the mod loader: the plugin attribute, its base class, settings file and logger.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    public sealed class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
            Name = name;
        }

        public string GUID { get; }
        public string Name { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            var info = (BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin));
            Config = new ConfigFile(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
            Logger = new ManualLogSource { Name = info.Name };
        }

        public ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }
    }

    public sealed class ManualLogSource
    {
        public string Name { get; set; }

        public void LogInfo(object data) => Console.WriteLine($"[Info: {Name}] {data}");
    }
}

namespace BepInEx.Configuration
{
    public sealed class ConfigEntry<T>
    {
        public T Value { get; set; }
    }

    // Lines of "[Section]", "## description" and "Key = value"; a missing setting is added under its section.
    public sealed class ConfigFile
    {
        private readonly string _path;

        public ConfigFile(string path) => _path = path;

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var lines = new List<string>(File.Exists(_path) ? File.ReadAllLines(_path) : new string[0]);
            int at = lines.IndexOf($"[{section}]");
            if (at < 0)
            {
                lines.Add($"[{section}]");
                at = lines.Count - 1;
            }
            int end = at + 1;
            for (; end < lines.Count && !lines[end].StartsWith("["); end++)
            {
                string[] pair = lines[end].Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim() == key)
                    return new ConfigEntry<T> { Value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture) };
            }
            lines.InsertRange(end, new[] { "## " + description, $"{key} = {Convert.ToString(defaultValue, CultureInfo.InvariantCulture)}" });
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, lines);
            return new ConfigEntry<T> { Value = defaultValue };
        }
    }
}
