/*
 * Raises the game's sea by moving the parent transform of each active WaterVolume to a computed
 * height. Awake binds the config entries, and Update, throttled by real time, computes a target
 * level from the in-game day and sets every water root's Y to it. Config values are read on every
 * tick, so changes made while the game runs take effect at the next correction.
 */
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;

namespace AegirsWrath
{
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)]
    public sealed class AegirsWrathPlugin : BaseUnityPlugin
    {
        public const string PluginGuid = "TALBEREL.AegirsWrath";
        public const string PluginName = "Ægir's Wrath";
        public const string PluginVersion = "0.0.9";
        /// <summary>
        /// Day-based progression starts from this height and never falls below it; only the test
        /// override can go lower.
        /// </summary>
        private const float VanillaSeaLevel = 30f;

        private ConfigEntry<bool> _enabled;
        private ConfigEntry<int> _startDay;
        private ConfigEntry<float> _risePerDay;
        private ConfigEntry<float> _maxSeaLevel;
        private ConfigEntry<float> _testSeaLevel;
        private ConfigEntry<float> _updateInterval;
        private ConfigEntry<bool> _verboseLogging;
        private float _elapsed;
        /// <summary>
        /// NaN means nothing has been reported yet, so the first verbose tick always logs.
        /// </summary>
        private float _lastReportedLevel = float.NaN;

        private void Awake()
        {
            _enabled = Config.Bind("General", "Enabled", true, "Enable rising sea levels.");
            _startDay = Config.Bind("Flood", "StartDay", 100,
                "In-game day on which flooding begins (day 1 is the first day). Default is 100 days.");
            _risePerDay = Config.Bind("Flood", "MetersPerDay", 0.05f,
                "Sea-level increase in meters per in-game day.");
            _maxSeaLevel = Config.Bind("Flood", "MaxSeaLevel", 200f,
                "Maximum absolute sea level in meters. Default is 200m; cannot be set below the vanilla 30m baseline.");
            _testSeaLevel = Config.Bind("Testing", "OverrideSeaLevel", -1f,
                "If >= 0, use this absolute sea level instead of day-based progression. -1 disables the override. Have tested this to 100m. Use carefully!");
            _updateInterval = Config.Bind("Performance", "UpdateIntervalSeconds", 2f,
                "How frequently to correct active water zones, in real seconds. Default = 2s. Increase if you notice performance issues.");
            _verboseLogging = Config.Bind("Diagnostics", "VerboseLogging", false,
                "Log the target level and number of changed water transforms.");
            Logger.LogInfo($"{PluginName} {PluginVersion} loaded.");
        }

        private void Update()
        {
            // Does nothing until the environment and zone singletons exist.
            if (!_enabled.Value || EnvMan.instance == null || ZoneSystem.instance == null) return;
            // Unscaled time keeps the interval in real seconds even when the game's time scale
            // changes.
            _elapsed += Time.unscaledDeltaTime;
            // The 0.02 s floor stops a zero or negative setting from running the correction every
            // frame.
            var interval = Mathf.Max(0.02f, _updateInterval.Value);
            if (_elapsed < interval) return;
            _elapsed = 0f;
            float level = CalculateSeaLevel();
            int changed = 0;
            foreach (WaterVolume volume in WaterVolume.Instances)
            {
                // The parent is moved so the whole water root shifts; volumes without a parent are
                // skipped.
                if (volume == null || volume.transform.parent == null) continue;
                Transform root = volume.transform.parent;
                Vector3 position = root.position;
                // Roots already within 0.0001 m of the target are left alone and not counted as
                // changed.
                if (Mathf.Abs(position.y - level) < 0.0001f) continue;
                position.y = level;
                root.position = position;
                changed++;
            }
            // Logs when a root moved, on the first report, or once the level has drifted at least
            // 1 m since the last report.
            if (_verboseLogging.Value && (changed > 0 || float.IsNaN(_lastReportedLevel) || Mathf.Abs(level - _lastReportedLevel) >= 1f))
            {
                Logger.LogInfo($"Sea level {level:F3} m; corrected {changed} active water roots.");
                _lastReportedLevel = level;
            }
        }

        private float CalculateSeaLevel()
        {
            // A MaxSeaLevel below 30 acts as 30.
            float max = Mathf.Max(VanillaSeaLevel, _maxSeaLevel.Value);
            // The override replaces day progression but is still capped by the maximum.
            if (_testSeaLevel.Value >= 0f) return Mathf.Min(_testSeaLevel.Value, max);
            float currentDay = EnvMan.instance.GetDay() + EnvMan.instance.GetDayFraction();
            // A StartDay below 1 counts as 1. With StartDay 100 at day 120.5, this gives 20.5
            // days, so the level is 30 + 20.5 × 0.05 = 31.025 m.
            float daysAfterOnset = Mathf.Max(0f, currentDay - Mathf.Max(1, _startDay.Value));
            // A negative rate counts as zero, so the day-based level never drops below 30 m.
            return Mathf.Min(VanillaSeaLevel + daysAfterOnset * Mathf.Max(0f, _risePerDay.Value), max);
        }
    }
}
