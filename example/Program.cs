using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

// The start: does Unity's part in a console. Each line of input is one key for one frame; the game runs
// in real time, about 30 frames a second, until it quits.
public static class Program
{
    private const float FRAME = 1f / 30f;

    public static void Main()
    {
        var keys = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                keys.Enqueue(line);
        }) { IsBackground = true }.Start();

        Scenes.Register();
        Engine.LoadScene("DatingDialogue");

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
}
