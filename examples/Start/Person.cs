// A person's part: the start's typed commands, each done through the engine stand-in's input and NGUI's events,
// then one frame so that it takes effect. The tests drive the game through the same calls.
using System;
using System.Text;
using UnityEngine;

public static class Person
{
    // Taps the active widget of that name, as NGUI's camera would.
    public static bool Click(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            return false;
        UICamera.Click(go);
        EngineLoop.Frame();
        return true;
    }

    public static void Key(KeyCode key)
    {
        Input.SetKeyDown(key);
        EngineLoop.Frames(2);
    }

    // A finger down at the middle of the screen, moved 40 px a frame for four frames, then lifted (TouchKit and NGUI's
    // camera both read it).
    public static void Swipe(Vector2 direction)
    {
        Vector2 at = new Vector2(Screen.width / 2, Screen.height / 2);
        Finger(at, TouchPhase.Began);
        for (int i = 0; i < 4; i++)
        {
            at = at + direction * 40f;
            Finger(at, TouchPhase.Moved);
        }
        Finger(at, TouchPhase.Ended);
    }

    public static void Tap()
    {
        Vector2 at = new Vector2(Screen.width / 2, Screen.height / 2);
        Finger(at, TouchPhase.Began);
        Finger(at, TouchPhase.Ended);
    }

    static void Finger(Vector2 at, TouchPhase phase)
    {
        Input.AddTouch(new Touch { fingerId = 0, position = at, phase = phase, tapCount = 1 });
        EngineLoop.Frame();
    }

    // The player enters that object's trigger: the object is put where the player is.
    public static bool Touch(string name)
    {
        GameObject go = GameObject.Find(name);
        GameObject player = GameObject.FindWithTag("Player");
        if (go == null || player == null)
            return false;
        go.transform.position = player.transform.position;
        EngineLoop.Frame();
        return true;
    }

    // The visible screens, with the text of their labels, the names of their sprites and how full their bars are; the audio playing.
    public static string Ui()
    {
        StringBuilder text = new StringBuilder();
        foreach (UIScene scene in UnityEngine.Object.FindObjectsOfType(typeof(UIScene)))
        {
            text.AppendLine(scene.name);
            foreach (UIWidget widget in scene.GetComponentsInChildren<UIWidget>())
            {
                if (widget is UILabel)
                    text.AppendLine("  " + widget.name + ": " + ((UILabel)widget).text);
                else if (widget is UISprite)
                    text.AppendLine("  " + widget.name + " [" + ((UISprite)widget).spriteName + "]");
            }
            foreach (UIProgressBar bar in scene.GetComponentsInChildren<UIProgressBar>())
                text.AppendLine("  " + bar.name + " (" + (int)System.Math.Round(bar.value * 100f) + "%)");
        }
        // What the audio sources are playing (nothing is heard: the stand-in keeps the clip).
        foreach (AudioSource source in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
        {
            if (source.isPlaying)
                text.AppendLine("audio " + source.name + ": " + source.clip.name + (source.loop ? " (loop)" : ""));
        }
        return text.ToString();
    }
}
