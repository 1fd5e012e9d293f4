/*
 * Plays the example's scenes through Play, frame by frame on simulated time, and checks each game
 * job by what TextScreen would print and by reading game components directly. Each test starts
 * with Play.Start or Play.ToDate, which reset the engine and seed Unity's Random, so personalities
 * and answers follow the seed, 1 by default. Tests run one at a time, because Play turns off xunit
 * parallelization and the engine state is static. Each wait is a Play.Until, which steps frames
 * and fails with "timed out" past its limit, 60 seconds unless given.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, each played through the example's scenes
public class JobTests
{
    /// <summary>
    /// The colour QuestionGenerator gives the highlighted option, used here to check which pause
    /// menu entry is selected.
    /// </summary>
    private static Color SelectedColor
    {
        get { return Play.Find<QuestionGenerator>().SelectedColor; }
    }

    [Fact]
    public void TheTitleSequencePlaysTheIntroLinesThenShowsTheTitleAndWaitsForStart()
    {
        Play.Start();
        // Just after loading, the intro clip is playing and the title has not appeared yet.
        Assert.Contains("music:  intro", TextScreen.Shown());
        Assert.DoesNotContain("title:", TextScreen.Shown());

        // Each intro line must appear in turn, upper-cased, in the IntroText letters; Play.Read
        // joins letter rows with single spaces, so where a line wraps does not matter.
        foreach (string line in Play.Find<IntroManager>().IntroTextSequence)
            Play.Until(() => Play.Read("IntroText") == line.ToUpper());
        Play.Until(() => Play.Find<GameManager>().GameState == GameManager.GameStates.Start);

        // "shown" means the title's Animation has played no clip yet; the title line comes right
        // before the music line in Shown, and the music must now be the main clip.
        Assert.Contains("title:  shown\nmusic:  main", TextScreen.Shown());
        Assert.Null(GameObject.Find("IntroText"));
        // Five more seconds without a key must leave the game in Start.
        Play.Frames(5f);
        Assert.Equal(GameManager.GameStates.Start, Play.Find<GameManager>().GameState);
    }

    [Fact]
    public void StartOpensTheTitleTurnsTheClockAndTheDateGreets()
    {
        Play.Start();
        Play.Until(() => Play.Find<GameManager>().GameState == GameManager.GameStates.Start);
        Play.Key("Start");

        Assert.Equal("default", GameObject.Find("MainCamera").GetComponent<Animation>().LastPlayed);
        Assert.Contains("title:  OpenTitle", TextScreen.Shown());
        // After a quarter of DateLength, the clock hand's forward axis is expected to have turned
        // a quarter turn, from +z to about +x, so x lies between 0.99 and 1.
        Play.Frames(Play.Find<GameManager>().DateLength / 4f);
        Vector3 hand = GameObject.Find("clock/clockHand").transform.localRotation * Vector3.forward;
        Assert.InRange(hand.x, 0.99f, 1f);

        Play.Until(() => Play.Find<QuestionGenerator>().TypingActive);
        DatePersonality date = Play.Find<DatePersonality>();
        // The first finished line greets with the date's name, such as "I'M REX.", and the
        // personality holds eight interests.
        Assert.Contains("I'M " + date.Name.ToUpper() + ".", Play.Said[0]);
        Assert.Equal(8, date.Interests.Count);
    }

    [Fact]
    public void TheDateAnswersWhatThePlayerTypes()
    {
        Play.ToDate();
        // An unselected Text that starts with "_" must appear and then vanish, each within a
        // second.
        Play.Until(() => TextScreen.Shown().Contains("text:     _"), 1f);
        Play.Until(() => !TextScreen.Shown().Contains("text:     _"), 1f);

        // The whole string is fed in one frame; Backspace then drops the "x", leaving "Bob".
        Play.Key("Bobx");
        Play.Key("Backspace");
        Assert.Equal("Bob", GameObject.Find("QuestionAsked").GetComponent<Text>().text);
        Play.Key("Enter");
        Play.WaitForMenu();
        Assert.Equal("Bob", Play.Find<DatePersonality>().YourName);
        // Asked and Date are read back from letter sprites, so both come upper-cased.
        Assert.Equal("BOB", Play.Asked);
        Assert.Equal("NICE TO MEET YOU, BOB!", Play.Date);

        Play.Ask("Can I tell you", "my favourite thing?");
        Assert.True(Play.Find<QuestionGenerator>().TypingActive);
        Play.Type("my bed");
        Assert.Equal("YOUR BED? I LIKE THAT TOO!", Play.Date);
    }

    [Fact]
    public void TheMenuBuildsAQuestionPartByPart()
    {
        Play.ToDate();
        Play.Type("Bob");
        // The six openers in menu order; Up from the first wraps to the last, and Down wraps back.
        Assert.Equal(new[] { "Do you like", "Do you collect", "What is your favourite", "Tell me", "What do you think", "Can I tell you" }, Play.Options);
        Assert.Equal("Do you like", Play.Selected);
        Play.Key("Up");
        Assert.Equal("Can I tell you", Play.Selected);
        Play.Key("Down");
        Assert.Equal("Do you like", Play.Selected);

        Assert.Null(GameObject.Find("Canvas/HintArrow"));
        // 4.1 seconds is about 123 frames, just past the idle time after which the hint arrow must
        // show.
        Play.Frames(4.1f);
        Assert.NotNull(GameObject.Find("Canvas/HintArrow"));

        Play.Choose("What do you think");
        Play.Key("Right");
        Assert.Null(GameObject.Find("Canvas/HintArrow"));
        // Right adds the next part of the question and Left removes the last one, leaving the
        // previous part selected.
        Assert.Equal(new[] { "What do you think", "about my" }, Play.Options);
        Play.Key("Right");
        Assert.Equal(new[] { "What do you think", "about my", "hat?", "singing?" }, Play.Options);
        Play.Key("Left");
        Assert.Equal(new[] { "What do you think", "about my" }, Play.Options);
        Assert.Equal("about my", Play.Selected);

        Play.Key("Right");
        Play.Choose("singing?");
        Play.Key("Enter");
        Play.Until(() => Play.Asked == "WHAT DO YOU THINK ABOUT MY SINGING?", 2f);

        // A question added to the parser's "interests" list after loading is expected to be
        // offered as its text plus its link, "Hello" and "?" giving "Hello?".
        QuestionVO hello = new QuestionVO { reference = "1", text = "Hello", link = "?", response = "yesno", topic = "-", interests = new[] { "-", "-" } };
        Play.Find<XmlParser>().QuestionVOs["interests"].Add(hello);
        Play.WaitForMenu();
        Play.Choose("Do you like");
        Play.Key("Right");
        Play.Key("Left");
        Play.Choose("Hello?");
        Play.Key("Enter");
        Play.Until(() => Play.Asked == "HELLO?", 2f);
    }

    /// <summary>
    /// The question is split on '|' into menu parts, and every line the date finished is joined
    /// with "%", so "(%[^%]+){5}" asks for exactly five lines after the first.
    /// </summary>
    [Theory]
    [InlineData("Can I tell you|a secret?", "^(YES!|NO\\.)$")]
    [InlineData("Do you collect|anything?", "^I (GAVE UP|DO LOVE) COLLECTING$")]
    [InlineData("What is your favourite|prime number?", "^MY FAVOURITE IS [0-9]+\\.$")]
    [InlineData("What is your favourite|kind of film?", "^I MOSTLY WATCH [A-Z-]+ [A-Z -]+\\.$")]
    [InlineData("What is your favourite|kind of music?", "^MY FAVOURITE IS [^%]+\\.$")]
    [InlineData("What is your favourite|superhero?", "^I WOULD BE A [A-Z -]+, [A-Z .?-]+$")]
    [InlineData("What is your favourite|holiday spot?", "^(I WOULD LOVE TO GO TO THE SEASIDE\\.|I ONLY EVER GO TO THE MOON\\.)$")]
    [InlineData("Tell me|about your dream job", "^I WANT A JOB WHERE I CAN [A-Z -]+, [A-Z -]+ AND [A-Z -]+\\.$")]
    [InlineData("Tell me|your real name", "^(MY REAL NAME IS [A-Z -]+\\.|THAT IS MY REAL NAME!)$")]
    [InlineData("Tell me|what annoys you", "^LOTS OF THINGS ANNOY ME\\.(%[^%]+){5}$")]
    [InlineData("What do you think|about my|hat?", "^WELL\\. I CAN TAKE OR LEAVE YOUR HAT\\.$")]
    public void TheDateAnswersByTheKindOfQuestion(string question, string answer)
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Ask(question.Split('|'));
        Assert.Matches(answer, string.Join("%", Play.Said));
    }

    [Fact]
    public void AboutYourselfIsToldInPartsThenTheDateAnswersByTopic()
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Ask("Tell me", "about yourself");
        // The date tells about itself in four to ten lines, the first naming it, and then offers
        // four follow-up topics.
        Assert.InRange(Play.Said.Count, 4, 10);
        Assert.Contains(Play.Find<DatePersonality>().Name.ToUpper(), Play.Said[0]);
        Assert.Equal(new[] { "Where did you grow up?", "Where did you go to school?", "What do you do for work?", "What do you do for fun?" }, Play.Options);

        Play.Ask("Where did you go to school?");
        // A topic answer is one line, and the menu then returns to the openers with the first one
        // selected.
        Assert.Equal(new[] { "LET ME THINK. I WENT TO A SCHOOL FOR GOOD DOGS." }, Play.Said);
        Assert.Equal("Do you like", Play.Selected);
    }

    [Fact]
    public void TheDateWaitsForThePunchlineOfAJoke()
    {
        Play.ToDate();
        Play.Type("Bob");
        Play.Ask("Can I tell you", "a joke?");
        Assert.Equal("GO ON THEN.", Play.Date);
        // The joke's setup is offered as the next option, and the punchline after it is the only
        // option.
        Play.Ask("Why did the pug sit in the shade?");
        Assert.Equal("I DON'T KNOW. TELL ME!", Play.Date);
        Assert.Equal(new[] { "It did not want to be a hot dog" }, Play.Options);

        Play.Ask("It did not want to be a hot dog");
        Assert.Equal("IT DID NOT WANT TO BE A HOT DOG", Play.Asked);
        Assert.Equal("HA HA! GOOD ONE.", Play.Date);
        Assert.Equal("goodReaction", Play.Find<Animator>().LastTrigger);
    }

    // A date that starts neutral and shares this many of the interests of "Do you collect stamps?"
    internal static DateMood NeutralDateSharing(int seed, int shared)
    {
        Play.ToDate(seed);
        Play.Type("Bob");
        DateMood mood = Play.Find<DateMood>();
        Assert.Equal(DateMood.MoodStates.Neutral, mood.MoodState);
        // ContainsInterest gives how many of the two interests the date holds; the seed picks a
        // date holding exactly that many.
        Assert.Equal(shared, Play.Find<DatePersonality>().ContainsInterest("history", "boring"));
        return mood;
    }

    [Fact]
    public void ThreeAnswersOnSharedInterestsRaiseTheMoodAndEachReactionPlays()
    {
        // With seed 1 the date holds both interests; two stamp questions leave the mood neutral,
        // and the third must raise it to Good, with the Animator's "mood" integer at 2.
        DateMood mood = NeutralDateSharing(1, 2);
        Animator pug = Play.Find<Animator>();
        Play.Ask("Do you collect", "stamps?");
        Play.Ask("Do you collect", "stamps?");
        Assert.Equal(DateMood.MoodStates.Neutral, mood.MoodState);
        Play.Choose("Do you collect");
        Play.Key("Right");
        Play.Choose("stamps?");
        Play.Key("Enter");
        // The third question is asked by hand rather than with Ask, so the reaction can be caught
        // while it plays.
        Play.Until(() => AnimationTriggers.PlayingResponse, 2f);
        Assert.Equal("goodReaction", pug.LastTrigger);
        Assert.Equal(DateMood.MoodStates.Good, mood.MoodState);
        Assert.Equal(2, pug.GetInteger("mood"));
        Play.Until(() => !AnimationTriggers.PlayingResponse, 2f);
        Assert.False(Play.Find<GameManager>().DateFinished);
    }

    [Fact]
    public void TheDateChattersWhenThePlayerIsIdleButNotWhileTyping()
    {
        Play.ToDate();
        string greeting = Play.Date;
        // While the name prompt is open, twenty seconds pass without the date saying anything new.
        Play.Frames(20f);
        Assert.Equal(greeting, Play.Date);

        Play.Type("Bob");
        // After the name, seventeen idle seconds bring no chatter, but one of the idle lines must
        // come within the next three.
        Play.Frames(17f);
        Assert.Equal("NICE TO MEET YOU, BOB!", Play.Date);
        Play.Until(() => new[] { "SO...", "NICE WEATHER TODAY.", "I AM HAVING FUN!" }.Contains(Play.Date), 3f);
    }

    private static void FinishADate()
    {
        Play.Until(() => Play.Find<GameManager>().GameState == GameManager.GameStates.Start);
        Play.Key("Start");
        // The clock must run out within DateLength plus one second, ringing the bell and closing
        // the typing prompt.
        Play.Until(() => Play.Find<GameManager>().DateFinished, Play.Find<GameManager>().DateLength + 1f);
        Assert.True(GameObject.Find("BellSFX").GetComponent<AudioSource>().isPlaying);
        Assert.False(Play.Find<QuestionGenerator>().TypingActive);
        Play.WaitForMenu();
        Assert.Equal("OH, OUR TIME IS UP!", Play.Date);
        Assert.Equal(new[] { "Goodbye" }, Play.Options);
        Play.Choose("Goodbye");
        Play.Key("Enter");
        Play.Until(() => Play.Said.Contains("BYE! IT WAS NICE TO MEET YOU."));
        Assert.Contains("title:  CloseTitle", TextScreen.Shown());
    }

    [Fact]
    public void WhenTheClockRunsOutTheDateSaysGoodbyeAndTheNextDateStartsByItself()
    {
        Play.Start();
        DatePersonality first = Play.Find<DatePersonality>();
        FinishADate();

        // The next date is a new DatePersonality within two seconds of saying goodbye.
        Play.Until(() => Play.Find<DatePersonality>() != first, 2f);
        Play.Said.Clear();
        // The count of dates survives the reload, and only one PreservedInformation and one
        // BackingTrackSingleton remain, so the kept objects are not duplicated; the intro camera
        // is gone, so the intro is skipped.
        Assert.Equal(1, Play.Find<PreservedInformation>().NumberOfDates);
        Assert.Single(Object.FindObjectsOfType<PreservedInformation>());
        Assert.Single(Object.FindObjectsOfType<BackingTrackSingleton>());
        Assert.Null(GameObject.Find("IntroCam"));
        Play.Until(() => Play.Find<GameManager>().GameState == GameManager.GameStates.Game, 1f);
        Play.Until(() => Play.Find<QuestionGenerator>().TypingActive);
        Assert.Contains(Play.Find<DatePersonality>().Name.ToUpper(), Play.Said[0]);
    }

    [Fact]
    public void AfterTheLastDateTheCreditsRollAndTheGameStartsOver()
    {
        Play.Start();
        // Set one below the game's total, so the date finished next is the last: with 5 dates the
        // count is set to 4.
        Play.Find<PreservedInformation>().NumberOfDates = Play.Find<GameManager>().NumberOfDates - 1;
        FinishADate();

        Play.Until(() => Play.Find<EndCredits>() != null, 3f);
        // The count goes back to 0 when the credits start.
        Assert.Equal(0, Play.Find<PreservedInformation>().NumberOfDates);
        foreach (string line in Play.Find<EndCredits>().Credits)
            Play.Until(() => Play.Read("IntroText") == line.ToUpper());
        // The backing track is gone during the credits; the restarted title brings a new one
        // playing the intro clip.
        Assert.Null(GameObject.Find("BackingTrack"));

        Play.Until(() => Play.Find<GameManager>() != null);
        Play.Until(() => Play.Read("IntroText") == "WELCOME TO SPEED DATING");
        Assert.Equal("intro", GameObject.Find("BackingTrack").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void PauseFreezesTimeAndItsMenuResumesOrQuits()
    {
        Play.ToDate();
        Play.Type("Bob");
        Transform hand = GameObject.Find("clock/clockHand").transform;
        Play.Key("Pause");
        // A time scale of 0 must hold the clock hand still through a second of frames.
        Assert.Equal(0f, Time.timeScale);
        Quaternion stopped = hand.localRotation;
        Play.Frames(1f);
        Assert.Equal(stopped, hand.localRotation);

        Text resume = GameObject.Find("PauseMenu/PauseCanvas/Resume").GetComponent<Text>();
        Text quit = GameObject.Find("PauseMenu/PauseCanvas/Quit").GetComponent<Text>();
        Assert.Equal(SelectedColor, resume.color);
        // With only Resume and Quit, Up from Resume wraps to Quit and Down comes back.
        Play.Key("Up");
        Assert.Equal(SelectedColor, quit.color);
        Play.Key("Down");
        Assert.Equal(SelectedColor, resume.color);
        Play.Key("Enter");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseMenu/PauseCanvas"));

        Play.Frames(0.1f);
        Play.Key("Pause");
        Play.Key("Down");
        Play.Key("Enter");
        // Down selects Quit, and Enter on it asks the engine to quit.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheSceneDressingMoves()
    {
        // Started at quality level 0; raising the level afterwards must still leave the pug's
        // "VertColourNoLighting" material.
        Play.Start(1, "0");
        QualitySettings.SetQualityLevel(1);
        Assert.Contains("VertColourNoLighting", TextScreen.Shown());

        Play.Frames(Play.FRAME);
        float time = Shader.GetGlobalFloat("_myTime");
        bool wrapped = false;
        // Over about 2.5 seconds the global "_myTime" must drop at least once, meaning it wraps
        // around.
        for (int frame = 0; frame < 75; frame++)
        {
            Play.Frames(Play.FRAME);
            wrapped |= Shader.GetGlobalFloat("_myTime") < time;
            time = Shader.GetGlobalFloat("_myTime");
        }
        Assert.True(wrapped);
        Assert.Equal("WELCOME TO SPEED DATING", Play.Read("IntroText"));
        // Eight plays are counted over all of TalkingSFX's audio sources together.
        Assert.Equal(8, GameObject.Find("TalkingSFX").GetComponents<AudioSource>().Sum(s => s.PlayCount));
        // The only GUI label shows the frame rate, 30 at steps of 1/30 second.
        Assert.Equal("30 fps", GUI.Labels.Single());

        Transform camera = GameObject.Find("MainCamera").transform;
        // The billboard faces the camera when its forward axis is the camera's back axis, so the
        // difference must be nearly zero.
        Vector3 facing = GameObject.Find("Billboard").transform.rotation * Vector3.forward - camera.rotation * Vector3.back;
        Assert.InRange(facing.magnitude, 0f, 0.001f);
        Assert.Equal(GameObject.Find("LightSource").transform.position, Shader.GetGlobalVector("_LightPosition"));

        Assert.InRange(GameObject.Find("FlickerPosition").transform.localPosition.x, 0.89f, 8f);
        Assert.NotEqual(Quaternion.identity, GameObject.Find("FlickerRotate").transform.localRotation);
        Assert.NotEqual(Vector3.one, GameObject.Find("FlickerScale").transform.localScale);

        float road = GameObject.Find("Road").transform.position.z;
        // The road moves back 2 units a second and wraps every 10 units: at 6 seconds 12 % 10
        // gives 2, so z is -2.
        Assert.Equal(-(Time.timeSinceLevelLoad * 2f % 10f), road, 3);
        float hills = GameObject.Find("Scenery/Hills").transform.localPosition.x;
        Assert.True(hills < 0f);
        // The hills have moved left, and the trees by twice as far.
        Assert.Equal(2f * hills, GameObject.Find("Scenery/Trees").transform.localPosition.x, 3);
    }
}
