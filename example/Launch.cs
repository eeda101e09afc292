using System;
using RENRELOR;
using UnityEngine;

/// <summary>
/// The game's start: Analytics counts the launches (kept across restarts) and, from the third on,
/// sends the retention event once for a profile above level 4.
/// </summary>
public static class Launch
{
    public static void Run()
    {
        Host.Clear();
        GameObject services = new GameObject("Services");
        services.AddComponent<Profile>().LevelCalculator.Level = 5;
        ProfileInfo.playerId = 1001;
        services.AddComponent<AppsFlyerImpl>();
        services.AddComponent<Analytics>();
        int before = AppsFlyer.Events.Count;
        Host.Step(0.1f);
        Console.WriteLine("Launch {0}: retention event {1}", PlayerPrefs.GetInt("Retension"),
            AppsFlyer.Events.Count > before ? "sent for player " + AppsFlyer.Events[before].Value["player_id"] : "not sent");
    }
}
