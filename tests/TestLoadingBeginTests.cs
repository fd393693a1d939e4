/*
 * Checks TestLoadingBegin's Awake through the Watchdog lines captured from Console. Adding the
 * component logs the landing timer and sets the gameplay timer, which is why reading gameplay logs
 * no "never set" line while an unset name does. The component stays until one frame is played,
 * then is removed while its GameObject survives.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TestLoadingBeginTests
{
    [Fact]
    public void Awake_ReadsLandingStartsGameplay_AndRemovesItselfAtTheEndOfTheFrame()
    {
        Host.Clear();
        var log = new StringWriter();
        Console.SetOut(log);
        Watchdog.SetTimer("landing");
        var loading = new GameObject("Loading");

        var component = loading.AddComponent<TestLoadingBegin>();
        Watchdog.ReadTimer("gameplay");
        Watchdog.ReadTimer("never set");

        Assert.Contains("[Watchdog] landing: ", log.ToString());
        Assert.DoesNotContain("gameplay: timer never set", log.ToString());
        Assert.Contains("never set: timer never set", log.ToString());
        Assert.NotNull(loading.GetComponent<TestLoadingBegin>());
        Host.PlayFrame(0.1f);
        Assert.Null(loading.GetComponent<TestLoadingBegin>());
        Assert.True(component == null);
        Assert.True(loading != null);
    }
}
