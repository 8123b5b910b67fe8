// The host: loads the plugin as the mod loader does and runs frames as Unity does.
using System;
using System.Globalization;
using System.Reflection;
using AegirsWrath;
using UnityEngine;

var plugin = new AegirsWrathPlugin();
void Call(string method) => typeof(AegirsWrathPlugin).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, null);
Call("Awake");
EnvMan.instance = new EnvMan { Day = float.Parse(args[0], CultureInfo.InvariantCulture) };
ZoneSystem.instance = new ZoneSystem();
for (int i = 0; i < 3; i++) new WaterVolume().transform.parent = new Transform { position = new Vector3 { y = 30f } };
Time.unscaledDeltaTime = 1f / 60f;
for (int frame = 0; frame < 300; frame++) Call("Update");
foreach (WaterVolume volume in WaterVolume.Instances) Console.WriteLine($"Water root at {volume.transform.parent.position.y:F3} m");
