/*
 * Runs the plugin's private Awake and Update by reflection over hand-built game singletons, and
 * checks that both parented water roots reach the expected sea level for each setting, interval
 * and missing singleton, and what verbose logging prints.
 */
using System;
using System.IO;
using System.Reflection;
using AegirsWrath;
using UnityEngine;
using Xunit;

public class PluginTests
{
    private readonly StringWriter _console = new StringWriter();
    private readonly Transform[] _roots = { new Transform(), new Transform() };
    private AegirsWrathPlugin _plugin;

    /// <summary>
    /// Construct first, since the base constructor creates the config folder, then write the
    /// settings, then call Awake, which reads them through Bind.
    /// </summary>
    private void Load(string settings)
    {
        Console.SetOut(_console);
        _plugin = new AegirsWrathPlugin();
        File.WriteAllText("BepInEx/config/TALBEREL.AegirsWrath.cfg", settings);
        Call("Awake");
        EnvMan.instance = new EnvMan { Day = 120.5f };
        ZoneSystem.instance = new ZoneSystem();
        WaterVolume.Instances.Clear();
        new WaterVolume();
        foreach (Transform root in _roots)
        {
            root.position = new Vector3 { y = 30f };
            new WaterVolume().transform.parent = root;
        }
    }

    private void Call(string method) => typeof(AegirsWrathPlugin).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_plugin, null);

    private void Tick(float seconds, float expected)
    {
        Time.unscaledDeltaTime = seconds;
        Call("Update");
        Assert.All(_roots, root => Assert.Equal(expected, root.position.y, 3));
    }

    /// <summary>
    /// At day 120.5 the defaults expect 31.025; a later start, a negative rate or a cap of 30 or
    /// less leave the roots at 30, and the override tops out at 200.
    /// </summary>
    [Theory]
    [InlineData("", 31.025f)]
    [InlineData("[Flood]\nStartDay=121", 30f)]
    [InlineData("[Flood]\nStartDay=0", 35.975f)]
    [InlineData("[Flood]\nMetersPerDay=-1", 30f)]
    [InlineData("[Flood]\nMaxSeaLevel=31", 31f)]
    [InlineData("[Flood]\nMaxSeaLevel=10", 30f)]
    [InlineData("[Testing]\nOverrideSeaLevel=10", 10f)]
    [InlineData("[Testing]\nOverrideSeaLevel=300", 200f)]
    public void LevelFollowsDayAndSettings(string settings, float expected)
    {
        Load(settings);
        Tick(2f, expected);
    }

    [Fact]
    public void NothingMovesWhenDisabledOrNotReady()
    {
        Load("[General]\nEnabled=false");
        Tick(5f, 30f);
        Load("");
        ZoneSystem.instance = null;
        Tick(5f, 30f);
        ZoneSystem.instance = new ZoneSystem();
        EnvMan.instance = null;
        Tick(5f, 30f);
    }

    [Fact]
    public void CorrectsEachInterval()
    {
        // With a one-second interval the 0.6 s tick moves nothing and the second, 1.2 s in all,
        // does; a zero interval still waits one tick.
        Load("[Performance]\nUpdateIntervalSeconds=1");
        Tick(0.6f, 30f);
        Tick(0.6f, 31.025f);
        Load("[Performance]\nUpdateIntervalSeconds=0");
        Tick(0.015f, 30f);
        Tick(0.015f, 31.025f);
    }

    [Fact]
    public void LogsLoadAndLevelWhenRootsMove()
    {
        Load("[Diagnostics]\nVerboseLogging=true");
        Tick(2f, 31.025f);
        Tick(2f, 31.025f);
        EnvMan.instance.Day = 130.5f;
        Tick(2f, 31.525f);
        // The writer spans both loads, and with verbose logging off this load adds only its loaded
        // line.
        Load("");
        Tick(2f, 31.025f);
        string loaded = "Ægir's Wrath 0.0.9 loaded.\n", roots = " m; corrected 2 active water roots.\n";
        Assert.Equal(loaded + "Sea level 31.025" + roots + "Sea level 31.525" + roots + loaded, _console.ToString().Replace("[Info: Ægir's Wrath] ", ""));
    }
}
