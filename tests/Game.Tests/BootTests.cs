/*
 * Boots from the first scene at a given screen size. Three logos should appear in turn at set
 * times before the main menu loads, and a screen narrower than 9:16 should enlarge the main
 * camera's view. The assembly attribute runs every test in the assembly one at a time, since all
 * of them share one static engine loop, PlayerPrefs and singletons.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BootTests
{
    static void Boot(int width, int height)
    {
        Play.Fresh(width, height);
        Play.Load(Scenes.Boot);
    }

    static string ShownLogo()
    {
        string shown = null;
        foreach (string logo in new[] { "obj_my", "obj_ip", "obj_fennerel" })
            if (GameObject.Find(logo) != null)
                shown = shown == null ? logo : shown + "," + logo;
        return shown;
    }

    [Fact]
    public void LogosShowInTurnThenTheMainMenuSceneLoads()
    {
        Boot(720, 1280);
        var shownAt = new System.Collections.Generic.Dictionary<string, float>();
        while (Application.loadedLevelName == Scenes.Boot && Time.time < 5f)
        {
            EngineLoop.Frame();
            string logo = ShownLogo();
            // A logo counts only on a frame where it is shown alone, timed from the first such
            // frame.
            if (logo != null && !logo.Contains(",") && !shownAt.ContainsKey(logo))
                shownAt[logo] = Time.time;
        }
        Assert.Equal(new[] { "obj_my", "obj_ip", "obj_fennerel" }, shownAt.Keys);
        Assert.InRange(shownAt["obj_ip"], 1f, 1.1f);
        Assert.InRange(shownAt["obj_fennerel"], 2.5f, 2.6f);
        Assert.Equal("UIGameEnter", Application.loadedLevelName);
    }

    [Fact]
    public void NarrowScreenWidensTheCameraView()
    {
        Boot(720, 1440);
        EngineLoop.Frame();
        // 720/1440 = 0.5 against 0.5625, so 1.125 is expected, to four decimals.
        Assert.Equal(1f / (0.5f / 0.5625f), Camera.main.orthographicSize, 4);
    }
}
