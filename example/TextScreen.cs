using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// What the player would see, as text: the letter sprites read back to characters, the UI texts, the title, the music,
// the pug and the GUI labels
public class TextScreen
{
    private const int STILL_FRAMES = 8;

    private string _shown = string.Empty;
    private string _last = string.Empty;
    private int _stillFrames;

    // Called once a frame; prints what is shown once it has changed and then stayed still for a quarter second
    public void Frame()
    {
        string now = Shown();
        if (now != _last)
        {
            _last = now;
            _stillFrames = 0;
        }
        else if (++_stillFrames == STILL_FRAMES && now != _shown)
        {
            _shown = now;
            Console.WriteLine("----");
            Console.Write(now);
            if (GUI.Labels.Count > 0)
                Console.WriteLine("gui:    " + string.Join(" | ", GUI.Labels));
        }
    }

    public static string Shown()
    {
        var screen = new StringBuilder();
        Line(screen, "date:   ", Read("LettersParent/childGroup1"));
        Line(screen, "asked:  ", Read("QuestionText"));
        Line(screen, "intro:  ", Read("IntroText"));

        QuestionGenerator questions = UnityEngine.Object.FindObjectOfType<QuestionGenerator>();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text.Length > 0))
            Line(screen, "text:   ", (questions != null && text.color.Equals(questions.SelectedColor) ? "> " : "  ") + text.text);

        GameObject title = GameObject.Find("Title");
        if (title != null)
            Line(screen, "title:  ", title.GetComponent<Animation>().LastPlayed ?? "shown");
        GameObject track = GameObject.Find("BackingTrack");
        if (track != null && track.GetComponent<AudioSource>().isPlaying)
            Line(screen, "music:  ", track.GetComponent<AudioSource>().clip.name);

        DateMood mood = UnityEngine.Object.FindObjectOfType<DateMood>();
        if (mood != null)
            Line(screen, "pug:    ", mood.MoodState + " " + mood.GetComponent<Animator>().LastTrigger + " " + mood.GetComponent<SkinnedMeshRenderer>().material.name);
        return screen.ToString();
    }

    private static void Line(StringBuilder screen, string label, string text)
    {
        if (text.Length > 0)
            screen.Append(label).AppendLine(text);
    }

    // The letters under a group, in screen order: rows from the top, and right to left in x, as the camera sees them;
    // a space where the gap is wider than a letter, rows joined by " / "
    public static string Read(string group)
    {
        GameObject parent = GameObject.Find(group);
        AnimateDialogue dialogue = UnityEngine.Object.FindObjectOfType<AnimateDialogue>();
        if (parent == null || dialogue == null)
            return string.Empty;

        var letters = (Dictionary<string, string>)typeof(AnimateDialogue).GetField("Letters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialogue);
        var rows = new List<string>();
        foreach (var row in parent.transform.Cast<Transform>().GroupBy(t => Math.Round(t.localPosition.y, 2)).OrderByDescending(r => r.Key))
        {
            Transform[] line = row.OrderByDescending(t => t.localPosition.x).ToArray();
            float width = line.Skip(1).Select((t, i) => line[i].localPosition.x - t.localPosition.x).DefaultIfEmpty(1f).Min();
            var text = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                if (i > 0 && line[i - 1].localPosition.x - line[i].localPosition.x > width * 1.5f)
                    text.Append(' ');
                Sprite sprite = line[i].GetComponent<SpriteRenderer>().sprite;
                text.Append(sprite == null ? "_" : letters.First(l => l.Value.EndsWith("/" + sprite.name)).Key);
            }
            rows.Add(text.ToString());
        }
        return string.Join(" / ", rows);
    }
}
