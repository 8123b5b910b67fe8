// The host's part: loads the plugin as the mod loader does and runs its frames as Unity does.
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
var roots = new Transform[3];
for (int i = 0; i < roots.Length; i++)
{
    roots[i] = new Transform { position = new Vector3 { y = 30f } };
    new WaterVolume().transform.parent = roots[i];
}
Time.unscaledDeltaTime = 1f / 60f;
for (int frame = 0; frame < 300; frame++) Call("Update");
foreach (Transform root in roots) Console.WriteLine($"Water root at {root.position.y:F3} m");
