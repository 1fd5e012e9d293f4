using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example does: its scenes, keys fed one a frame, frames of simulated time
public static class Play
{
    /// <summary>
    /// One frame at 30 fps. Every step of simulated time is this long.
    /// </summary>
    public const float FRAME = 1f / 30f;

    // The date's lines, each read when it has finished
    public static readonly List<string> Said = new List<string>();

    static Play()
    {
        // Subscribed once for all tests. Each finished line of the date is recorded as it stands
        // when done.
        AnimateDialogue.EventTextFinishedAnimating += () => Said.Add(Date);
    }

    // A new game, as the example starts it with these arguments
    public static void Start(int seed = 1, params string[] args)
    {
        Engine.Reset();
        // AnswerVOs is static and outlives Engine.Reset, so it is cleared by hand before the seed
        // and the new game.
        XmlParser.AnswerVOs.Clear();
        Said.Clear();
        Random.InitState(seed);
        Program.Begin(args);
    }

    public static void Frames(float seconds)
    {
        for (float t = 0f; t < seconds; t += FRAME)
            Engine.Step(FRAME);
    }

    public static void Key(string key)
    {
        Scenes.Feed(key);
        Engine.Step(FRAME);
    }

    public static void Until(Func<bool> condition, float seconds = 60f)
    {
        for (float t = 0f; !condition(); t += FRAME)
        {
            // The limit counts simulated seconds, not wall time.
            Assert.True(t < seconds, "timed out");
            Engine.Step(FRAME);
        }
    }

    public static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    public static string Read(string group)
    {
        return TextScreen.Read(group).Replace(" / ", " ");
    }

    public static string Date
    {
        get { return Read("LettersParent/childGroup1"); }
    }

    public static string Asked
    {
        get { return Read("QuestionText"); }
    }

    public static string[] Options
    {
        get { return Object.FindObjectsOfType<Text>().Where(t => t.name == "TextPrefab(Clone)").Select(t => t.text).ToArray(); }
    }

    public static string Selected
    {
        get
        {
            Color selected = Find<QuestionGenerator>().SelectedColor;
            return Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == "TextPrefab(Clone)" && t.color.Equals(selected))?.text;
        }
    }

    // Past the intro to Start, then into a date, up to the name prompt
    public static void ToDate(int seed = 1)
    {
        Start(seed);
        Until(() => Find<GameManager>().GameState == GameManager.GameStates.Start);
        Key("Start");
        Until(() => Find<QuestionGenerator>().TypingActive);
    }

    // Types a line and presses Enter, then waits for the date's answer and the menu after it
    public static void Type(string text)
    {
        Key(text);
        Key("Enter");
        WaitForMenu();
    }

    public static void WaitForMenu()
    {
        Until(() => Options.Length > 0 || Find<QuestionGenerator>().TypingActive);
    }

    // Picks each part by its text: Right to the next part, Enter on the last; then waits for the answer
    public static void Ask(params string[] parts)
    {
        foreach (string part in parts)
        {
            Choose(part);
            Key(part == parts.Last() ? "Enter" : "Right");
        }
        // Cleared after the keys, so Said holds only the answer's lines, which finish later.
        Said.Clear();
        WaitForMenu();
    }

    public static void Choose(string option)
    {
        // Down is pressed at most once per option, enough to cycle through the whole list.
        for (int i = 0; Selected != option; i++)
        {
            Assert.True(i < Options.Length, option + " is not offered: " + string.Join(", ", Options));
            Key("Down");
        }
    }
}
