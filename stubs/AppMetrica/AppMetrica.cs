// Stand-in for the AppMetrica analytics plug-in: the service can't be reached here, so each
// reported event is kept in ReportedEvents and logged, and a run shows them.
using System.Collections.Generic;
using UnityEngine;

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();

    public readonly List<string> ReportedEvents = new List<string>();

    public void ReportEvent(string message)
    {
        ReportedEvents.Add(message);
        Debug.Log("AppMetrica event: " + message);
    }
}

/// <summary>
/// The plug-in's configuration, named by ConfigUpdateHandler; nothing here reads it.
/// </summary>
public class YandexAppMetricaConfig
{
}
