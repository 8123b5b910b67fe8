// Stand-in for the game's classes that the plugin reads; the host sets their state.
using System.Collections.Generic;
using UnityEngine;

public class EnvMan
{
    public static EnvMan instance;

    // The day and its fraction, as 120.5 for the middle of day 120.
    public float Day;

    public int GetDay() => (int)Day;
    public float GetDayFraction() => Day - GetDay();
}

public class ZoneSystem
{
    public static ZoneSystem instance;
}

// An active water volume registers itself in Instances.
public class WaterVolume : MonoBehaviour
{
    public static List<WaterVolume> Instances { get; } = new List<WaterVolume>();

    public WaterVolume() => Instances.Add(this);
}
