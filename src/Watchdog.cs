/*
 * Times named spans: SetTimer stores a freshly started stopwatch under a key, and ReadTimer logs
 * its elapsed milliseconds without stopping or removing it, so a key can be read repeatedly.
 */
using System.Collections.Generic;
using System.Diagnostics;

/// <summary>
/// Named stopwatches: SetTimer starts one, ReadTimer logs the milliseconds since then.
/// </summary>
public static class Watchdog
{
    static readonly Dictionary<string, Stopwatch> _timers = new Dictionary<string, Stopwatch>();

    public static void SetTimer(string key)
    {
        // Setting an existing key replaces its stopwatch, restarting the count from zero.
        _timers[key] = Stopwatch.StartNew();
    }

    public static void ReadTimer(string key)
    {
        Stopwatch timer;
        if (_timers.TryGetValue(key, out timer))
            UnityEngine.Debug.Log("[Watchdog] " + key + ": " + timer.ElapsedMilliseconds + " ms");
        else
            UnityEngine.Debug.Log("[Watchdog] " + key + ": timer never set");
    }
}
