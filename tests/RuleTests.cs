/*
 * Tests that drive a dating game through the Play helper, which starts a scene, types a name,
 * picks question parts by key and reads back what the date says. A few tests call the static
 * OptionLibrary and MathsHelper directly instead. Most tests begin with Play.ToDate or Play.Start,
 * so that scene objects such as XmlParser, GameManager and AnimateDialogue exist before they are
 * found. Random.InitState and per-test seeds make the random picks repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

// The rules that the jobs rest on
public class HarmlessMistakeTests
{
    /// <summary>
    /// Backspace with nothing typed must leave the field empty, and Enter must still accept the
    /// empty name, so nothing sits between the comma and the exclamation mark.
    /// </summary>
    [Fact]
    public void BackspaceOnNothingKeepsTheNameEmptyAndAnEmptyNameIsTaken()
    {
        Play.ToDate();
        Play.Key("Backspace");
        Assert.Equal(string.Empty, GameObject.Find("QuestionAsked").GetComponent<Text>().text);
        Play.Key("Enter");
        Play.WaitForMenu();
        Assert.Equal("NICE TO MEET YOU, !", Play.Date);
    }

    /// <summary>
    /// After the first part is chosen, Enter on the incomplete question and Left at the first part
    /// must both be ignored. The one-second wait gives any wrong reaction time to show before the
    /// six options, the selection and the asked text are checked.
    /// </summary>
    [Fact]
    public void EnterOnAnUnfinishedQuestionAndLeftAtTheFirstPartDoNothing()
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Choose("Tell me");
        Play.Key("Enter");
        Play.Key("Left");
        Play.Frames(1f);
        Assert.Equal(6, Play.Options.Length);
        Assert.Equal("Tell me", Play.Selected);
        Assert.Equal("BOB", Play.Asked);
    }

    /// <summary>
    /// The &amp; character has no sprite but still takes its slot, shown as an underscore, so
    /// B&amp;b reads B_B.
    /// </summary>
    [Fact]
    public void ACharacterWithNoSpriteStillTakesItsPlace()
    {
        Play.ToDate();
        Play.Type("B&b");
        Assert.Equal("B_B", Play.Asked);
    }
}

public class MathsHelperTests
{
    /// <summary>
    /// The cases sit on the edges: 1 is not prime, 2 is the only even prime, and 4 and 9 are
    /// squares of primes.
    /// </summary>
    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    [InlineData(4, false)]
    [InlineData(3, true)]
    [InlineData(9, false)]
    public void IsPrimeAtItsEdges(int number, bool prime)
    {
        Assert.Equal(prime, MathsHelper.IsPrime(number));
    }

    [Fact]
    public void TheFavouritePrimeIsAPrimeUnderAThousand()
    {
        // Seed 3 fixes the draws, so the same twenty numbers come back each run; 997 is the
        // largest prime below 1000.
        Random.InitState(3);
        for (int i = 0; i < 20; i++)
        {
            int number = MathsHelper.GeneratePrimeNumber();
            Assert.InRange(number, 2, 997);
            Assert.True(MathsHelper.IsPrime(number));
        }
    }
}

public class AnswerChoiceTests
{
    [Theory]
    [InlineData("What do you think|about my|singing?", "HMM. I CAN'T STAND YOUR SINGING.")]
    [InlineData("Do you collect|stamps?", "I DO LOVE COLLECTING STAMPS")]
    public void SharedInterestsChooseTheAnswer(string question, string answer)
    {
        Play.ToDate();
        Play.Type("Bob");
        // The question parts are stored joined by a bar and are split into the parts Play.Ask
        // takes.
        Play.Ask(question.Split('|'));
        Assert.Equal(answer, Play.Date);
    }

    [Fact]
    public void WithNoAnswerOfTheWantedEmotionOrTopicAnyOfTheKindIsTakenAndOfNoKindNone()
    {
        // Play.Start loads the option data without entering the date; each following line checks
        // one lookup and its fallback.
        Play.Start();
        Assert.Equal(new[] { "positive" }, OptionLibrary.ReturnListOfOptionsWithCommonInterests("favouriteIntro", 0).Select(a => a.emotion));
        Assert.Equal(2, OptionLibrary.ReturnListOfOptionsWithCommonInterests("locationIntro", 1).Count);
        Assert.Equal("tellMore", OptionLibrary.ReturnRandomAnswerWithTopic("tellMore", "cooking").reference);
        Assert.Null(OptionLibrary.ReturnRandomAnswerWithCommonInterests("dancing", 1));
    }

    [Theory]
    [InlineData("your hat")]
    [InlineData("yo hat")]
    public void TypedYourBecomesMy(string typed)
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Ask("Can I tell you", "my favourite thing?");
        Play.Type(typed);
        Assert.Equal("MY HAT? I LIKE THAT TOO!", Play.Date);
    }

    [Fact]
    public void EachDateHasEightDistinctInterestsFromTheList()
    {
        // Distinct count equals eight only when exactly eight different interests appear, since
        // any duplicate counts once.
        for (int seed = 1; seed <= 20; seed++)
        {
            Play.Start(seed);
            List<string> interests = Play.Find<DatePersonality>().Interests;
            Assert.Equal(8, interests.Distinct().Count());
        }
    }

    [Fact]
    public void TwoAnswersOnNoSharedInterestLowerTheMood()
    {
        // Starting neutral, two answers on a topic the date does not share must bring the mood to
        // Bad, fire neutralToBad and set the animator's mood integer to 0.
        DateMood mood = JobTests.NeutralDateSharing(3, 0);
        Animator pug = Play.Find<Animator>();
        Play.Ask("Do you collect", "stamps?");
        Play.Ask("Do you collect", "stamps?");
        Assert.Equal(DateMood.MoodStates.Bad, mood.MoodState);
        Assert.Equal("neutralToBad", pug.LastTrigger);
        Assert.Equal(0, pug.GetInteger("mood"));
    }
}

public class OptionCutTests
{
    [Fact]
    public void RightOffersFiveOfTheNextParts()
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Choose("Do you like");
        Play.Key("Right");
        // Option 0 is skipped; the remaining five must differ and each must end in a question
        // mark.
        string[] likes = Play.Options.Skip(1).ToArray();
        Assert.Equal(5, likes.Distinct().Count());
        Assert.All(likes, like => Assert.EndsWith("?", like));
    }

    [Fact]
    public void ASetIsCutToSixDistinctOptionsAndASmallerOneStaysWhole()
    {
        Play.Start();
        Dictionary<string, List<QuestionVO>> sets = Play.Find<XmlParser>().QuestionVOs;
        List<QuestionVO> six = OptionLibrary.ReturnReducedRangeOfOptions(sets["interests"], 6);
        Assert.Equal(6, six.Distinct().Count());
        Assert.All(six, question => Assert.Contains(question, sets["interests"]));
        // tellMeMore is small enough to stay whole, so it must come back as the very same list,
        // not a copy.
        Assert.Same(sets["tellMeMore"], OptionLibrary.ReturnReducedRangeOfOptions(sets["tellMeMore"], 6));
    }
}

public class LineSplitTests
{
    [Fact]
    public void ALineOverFiftyCharactersSplitsAtTheSpaceBeforeItsMiddle()
    {
        Play.ToDate();
        AnimateDialogue dialogue = Play.Find<AnimateDialogue>();
        // This line has 57 characters, so its middle is at 28; the last space before that follows
        // "jumps", at index 25. The next line has 43 characters, under fifty, so it stays whole.
        dialogue.PlayText("The quick brown fox jumps over the lazy dog and runs away");
        Play.Until(() => TextScreen.Read("LettersParent/childGroup1") == "THE QUICK BROWN FOX JUMPS / OVER THE LAZY DOG AND RUNS AWAY", 4f);
        dialogue.PlayText("The quick brown fox jumps over the lazy dog");
        Play.Until(() => TextScreen.Read("LettersParent/childGroup1") == "THE QUICK BROWN FOX JUMPS OVER THE LAZY DOG", 4f);
    }
}

public class DateOverTests
{
    [Fact]
    public void TheClockRunningOutWhileAQuestionAnimatesStillEndsWithTheGoodbye()
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Choose("Can I tell you");
        Play.Key("Right");
        Play.Choose("a joke?");
        Play.Key("Enter");
        Assert.True(Play.Find<AnimateDialogue>().TextPlaying);
        // Setting DateLength to zero while the question is still animating must still end with the
        // goodbye line and a single Goodbye option.
        Play.Find<GameManager>().DateLength = 0f;

        Play.Until(() => Play.Date == "OH, OUR TIME IS UP!", 5f);
        Play.WaitForMenu();
        Assert.Equal(new[] { "Goodbye" }, Play.Options);
    }

    [Fact]
    public void TheClockRunningOutJustAfterAnAnswerEndsTheGoodbyeOnce()
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Choose("Can I tell you");
        Play.Key("Right");
        Play.Choose("a secret?");
        Play.Key("Enter");
        Play.Until(() => Play.Date == "YES!" || Play.Date == "NO.", 3f);
        Play.Find<GameManager>().DateLength = 0f;
        // Clearing Said after the answer shows means the four-second wait records only what is
        // said once time runs out, so the goodbye must appear exactly once.
        Play.Said.Clear();

        Play.Frames(4f);
        Assert.Equal(new[] { "OH, OUR TIME IS UP!" }, Play.Said);
    }
}
