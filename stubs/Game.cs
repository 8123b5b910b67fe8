// Stand-in for the game's classes; the host sets their state.
using System.Collections.Generic;
using UnityEngine;

public class EnvMan
{
    public static EnvMan instance;

    // 120.5 is the middle of day 120.
    public float Day;

    public int GetDay() => (int)Day;
    public float GetDayFraction() => Day - GetDay();
}

public class ZoneSystem
{
    public static ZoneSystem instance;
}

public class WaterVolume : MonoBehaviour
{
    public static List<WaterVolume> Instances = new List<WaterVolume>();

    public WaterVolume() => Instances.Add(this);
}
