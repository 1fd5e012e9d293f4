using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

// The start: does Unity's part in a console. Each line of input is one key for one frame; the game runs
// in real time, about 30 frames a second, until it quits. One optional argument: the graphics quality level, 0 the lowest.
public static class Program
{
    private const float FRAME = 1f / 30f;

    public static void Main(string[] args)
    {
        var keys = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                keys.Enqueue(line);
        }) { IsBackground = true }.Start();

        Begin(args);

        var screen = new TextScreen();
        while (!Engine.QuitRequested)
        {
            if (keys.TryDequeue(out string key))
                Scenes.Feed(key);
            Engine.Step(FRAME);
            screen.Frame();
            Thread.Sleep((int)(FRAME * 1000));
        }
    }

    // The quality level that the player picked, if any, then the first scene
    public static void Begin(string[] args)
    {
        if (args.Length > 0)
            QualitySettings.SetQualityLevel(int.Parse(args[0]));
        Scenes.Register();
        Engine.LoadScene("DatingDialogue");
    }
}
