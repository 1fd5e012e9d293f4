/*
 * Builds a random spoken self-introduction for the date character as one string whose segments are
 * separated by "%". ReturnSelfSummary starts with an opening and a name line. It then fills one
 * summary template's bracketed placeholders from the word lists, appends one to three extra facts
 * each with its own lead-in, and closes with an ending question. Awake must run first, since it
 * finds the DatePersonality whose Name fills [NAME]. Extra facts are drawn without replacement
 * from the _extras field, so facts used in one call are gone for later calls on the same
 * component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ABitAboutYourself : MonoBehaviour {

    /// <summary>
    /// Openings, joined to the name line by a single space.
    /// </summary>
    private List<string> _intros = new List<string>()
    {
        "Let's see...",
        "Um, well",
        "Oh! Err",
        "So basically",
        "Ugh.",
        "Oh heck. What should I tell you?"
    };
    //chosen randomly, every time
    private List<string> _name = new List<string>()
    {
        "I'm [NAME]",
        "My name is [NAME]",
        "well I guess most people call me [NAME]",
        "[NAME]. That's my name, anyway. If that's what you wanted to know"
    };

    //chosen randomly, every time
    private List<string> _summary = new List<string>()
    {
        "I have wicked [ACTIVITY] skills, I’m fluent in [LANGUAGE] and I’m also a qualified [JOB]",
        "I'm quite good at [ACTIVITY] I guess.%I was also detained in a [LANGUAGE] prison for six years teaching locals to be [JOB]s. Good times",
        "I've got an A level in [LANGUAGE] but I deserve an A Level in [ACTIVITY]",
        "I'm a [SIGN], I'm half [LANGUAGE] and I am *amazing* at [ACTIVITY]. Like, seriously. You would be impressed",
        "Professionally I'm a [JOB] but I'm also a [SIGN] so what's that about!?%I'm pretty into [ACTIVITY] too, I would basically whip anyone here with my eyes closed",
        "I'm a dedicated [JOB] but I'm casually into [ACTIVITY].%I'm three quarters [LANGUAGE] but I only speak one quarter of it.%I'm a [SIGN], through and through",
        "I was conceived somewhere, probably.%Then I grew up and now I'm here.%Lucky me.%I'm half [LANGUAGE] and half something else mysterious.%Also I'm incredible at [ACTIVITY]"
    };

    //randomly chose 1, 2 or 3
    private List<string> _extraLeads = new List<string>()
    {
        "What else can I tell you",
        "What else..",
        "Errrrrm..",
        "Hummmm",
        "aaaand.."
    };

    //1,2 or 3 of these (pick one randomly then remove it from the list )
    private List<string> _extras = new List<string>()
    {
        "I [OPINION] having fun",
        "I [OPINION] chess",
        "I hate everyone who isn't me",
        "I haven't got a middle name",
        "I run my own spin class",
        "I'm a lifelong Backstreet Boys fan",
        "I've got four gold teeth. I [OPINION] them"
    };

    /// <summary>
    /// Fill-in values for [ACTIVITY] in the summary templates.
    /// </summary>
    private List<string> _activity = new List<string>()
    {
        "upholstery",
        "blast beats",
        "rap battling",
        "french kissing",
        "whistling",
        "trombone",
        "skipping ropes",
        "thumb wrestling",
        "long jump"
    };

    /// <summary>
    /// Fill-in values for [LANGUAGE] in the summary templates.
    /// </summary>
    private List<string> _language = new List<string>()
    {
        "German",
        "Punjabi",
        "French",
        "Spanish",
        "Swahili",
        "Italian",
        "Mandarin",
        "Bulgarian"
    };

    /// <summary>
    /// Closing lines; one of them always ends the returned text after a final "%".
    /// </summary>
    private List<string> _end = new List<string>()
    {
        "What else did you want to know?",
        "I dunno. What do you want to know?",
        "Does that answer your question?",
        "I guess that's me! Did that cover it?"
    };

    /// <summary>
    /// Fill-in values for [JOB]; one template appends "s" after the placeholder, so "Life guard"
    /// becomes "Life guards".
    /// </summary>
    private List<string> _job = new List<string>()
    {
        "First Aider",
        "Life guard",
        "midwife",
        "trapeze artist"
    };

    /// <summary>
    /// Fill-in values for [SIGN].
    /// </summary>
    private List<string> _starSigns = new List<string>()
    {
        "Capricorn",
        "Gemini",
        "Taurus",
        "Cancer",
        "Aries",
        "Leo",
        "Virgo",
        "Libra",
        "Scorpio",
        "Sagittarius",
        "Pisces"
    };

    /// <summary>
    /// Fill-in values for [OPINION] inside the _extras entries; each fact draws its own value.
    /// </summary>
    private List<string> _opinion = new List<string>()
    {
        "like",
        "love",
        "don't really like",
        "hate"      
    };

    /// <summary>
    /// Found in Awake; its Name replaces [NAME] in the chosen name line.
    /// </summary>
    private DatePersonality _personality;

    /// <summary>
    /// Filled in Awake with short keys mapped to the full question text.
    /// </summary>
    private Dictionary<string, string> _tellMeMoreQuestions;

    void Awake () {
        // Takes the DatePersonality that the scene search returns, so one has to be loaded when
        // this component wakes.
        _personality = FindObjectOfType<DatePersonality>();
        _tellMeMoreQuestions = new Dictionary<string, string>();
        // Dictionary.Add throws on a duplicate key, so each key here must be unique.
        _tellMeMoreQuestions.Add("growUp", "Where did you grow up?");
        _tellMeMoreQuestions.Add("school", "Where did you go to school?");
        _tellMeMoreQuestions.Add("work", "What do you do for work?");
        _tellMeMoreQuestions.Add("fun", "What do you do for fun?");
    }

    public string ReturnSelfSummary()
    {
        // Placeholders are filled one kind at a time. A value is drawn for each kind even when the
        // template lacks that placeholder, because the argument is evaluated before FormatSentence
        // checks.
        string sentence = FormatSentence(OptionLibrary.ReturnRandomChoice(_summary), "[ACTIVITY]", OptionLibrary.ReturnRandomChoice(_activity));
        sentence = FormatSentence(sentence, "[LANGUAGE]", OptionLibrary.ReturnRandomChoice(_language));
        sentence = FormatSentence(sentence, "[JOB]", OptionLibrary.ReturnRandomChoice(_job));
        sentence = FormatSentence(sentence, "[SIGN]", OptionLibrary.ReturnRandomChoice(_starSigns));

        //decide how many random facts about you
        int numberOfFacts = Random.Range(1, 4);
        // Output order is opening, space, name line, "%", then the summary, which may hold "%"
        // separators of its own.
        string nameIntro = OptionLibrary.ReturnRandomChoice(_intros) + " " + FormatSentence(OptionLibrary.ReturnRandomChoice(_name), "[NAME]", _personality.Name) + "%" + sentence;
        // The first fact is always added. Random.Range with int bounds excludes the maximum, so
        // numberOfFacts is 1, 2 or 3, and the two ifs below add the second and third. Facts
        // without [OPINION] pass through FormatSentence unchanged.
        nameIntro += "%" + OptionLibrary.ReturnRandomChoice(_extraLeads) + ". " + FormatSentence(ReturnRandomChoiceAndRemove(ref _extras), "[OPINION]", OptionLibrary.ReturnRandomChoice(_opinion));
        if (numberOfFacts > 1)
            nameIntro += "%" + OptionLibrary.ReturnRandomChoice(_extraLeads) + ". " + FormatSentence(ReturnRandomChoiceAndRemove(ref _extras), "[OPINION]", OptionLibrary.ReturnRandomChoice(_opinion));

        if (numberOfFacts > 2)
            nameIntro += "%" + OptionLibrary.ReturnRandomChoice(_extraLeads) + ". " + FormatSentence(ReturnRandomChoiceAndRemove(ref _extras), "[OPINION]", OptionLibrary.ReturnRandomChoice(_opinion));

        //We aren't adding lines to game text here, we're returning
        nameIntro += "%" + OptionLibrary.ReturnRandomChoice(_end);

        // The result has no leading separator and ends with the closing line.
        return nameIntro;
    }

    /// <summary>
    /// Picks an index in [0, Count) and removes that entry from the passed list. Because _extras is
    /// passed, the removal lasts beyond this call.
    /// </summary>
    private string ReturnRandomChoiceAndRemove(ref List<string> options)
    {
        int index = Random.Range(0, options.Count);
        string result = options[index];
        // List.Remove deletes the first element equal to result. The entries are distinct, so that
        // is the chosen one.
        options.Remove(result);
        return result;
    }

    /// <summary>
    /// Takes one of our pre-written phrases and compares with a phrase a character they wrote,
    /// no [ ] contained. Compares the [string] to see word to replace, then replaces it with the passed string.
    /// </summary>
    /// <param name="phrase"> Sentence with [ ] in place of certain words which we need to replace</param>
    /// <param name="replace"> the word we need to replace. </param>
    /// <param name="choice"> What we want to Replace it with </param>
    /// <returns></returns>
    private string FormatSentence(string phrase, string replace, string choice)
    {
        // Replace swaps every occurrence, so a template holding the same placeholder twice gets
        // the same value in both places.
        if (phrase.Contains(replace))
        {
            return phrase.Replace(replace, choice);
        }
        return phrase;
    }
}
