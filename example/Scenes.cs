/*
 * Builds the game's content in code: Register names two layers, stores two letter objects as
 * loadable resources under paths, keeps one text object aside as a prefab, and registers a builder
 * for each of the two scenes by name. Each builder creates its scene's objects through the Make
 * helpers, parents them and sets the fields their scripts read, so the object names given here are
 * what other code looks them up by. Feed turns one input line into either a button press or typed
 * text. Register must run before either scene is loaded, because BuildDatingDialogue reads the
 * prefab that Register stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Unity's part: the two scenes and the prefabs, laid out in code with their inspector values
public static class Scenes
{
    /// <summary>
    /// Feed checks input against these names first, so a line that matches one of them, such as
    /// "enter", is pressed as that button and can never be typed as text.
    /// </summary>
    public static readonly string[] Buttons = { "Start", "Up", "Down", "Left", "Right", "Enter", "Backspace", "Pause" };

    /// <summary>
    /// Set in Register and read in BuildDatingDialogue; it stays null if a scene is built before
    /// Register has run.
    /// </summary>
    private static GameObject _textPrefab;

    public static void Register()
    {
        LayerMask.LayerNames = new[] { "Default", "Text" };
        // Engine.Prefab takes each object out of the live object list, so its components are never
        // woken or updated and a scene load does not destroy them.
        Engine.AddResource("Letters/letterDefault", Engine.Prefab(new GameObject("letterDefault", typeof(SpriteRenderer))));
        Engine.AddResource("Letters/questionLetterDefault", Engine.Prefab(new GameObject("questionLetterDefault", typeof(SpriteRenderer))));
        _textPrefab = Engine.Prefab(new GameObject("TextPrefab", typeof(RectTransform), typeof(Text)));

        Engine.AddScene("DatingDialogue", BuildDatingDialogue);
        Engine.AddScene("EndCredits", BuildEndCredits);
    }

    // One line of input: a button pressed for one frame, or typed text
    public static void Feed(string key)
    {
        // Only the comparison uses the trimmed text, and Array.Find returns the entry from
        // Buttons: " ENTER " presses "Enter", while "hi " is typed with its trailing space.
        string button = Array.Find(Buttons, b => string.Equals(b, key.Trim(), StringComparison.OrdinalIgnoreCase));
        if (button != null)
            Engine.Press(button);
        else
            Engine.TypeText(key);
    }

    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false keeps the new object's local position, rotation and scale as they are, and
        // a null parent leaves it at the root.
        go.transform.SetParent(parent, false);
        return go;
    }

    private static T Make<T>(string name, Transform parent = null) where T : Component
    {
        return Make(name, parent, typeof(T)).GetComponent<T>();
    }

    private static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    private static void TalkingSounds()
    {
        // Both scenes call this, so each scene gets its own TalkingSFX object with three
        // AudioSources on it.
        Make("TalkingSFX", null, typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(TalkingSFX));
    }

    private static void BuildDatingDialogue()
    {
        BackingTrackSingleton track = Make<BackingTrackSingleton>("BackingTrack");
        track._introTrack = new AudioClip { name = "intro" };
        track._normalTrack = new AudioClip { name = "main" };

        Make<PreservedInformation>("PreservedInformation");
        Make<XmlParser>("XmlParser");
        Make<DatePersonality>("DatePersonality");
        Make<GenreMix>("GenreMix");
        Make<ABitAboutYourself>("ABitAboutYourself");
        Make<IntroManager>("IntroManager").IntroTextSequence = new[] { "Welcome to speed dating", "Tonight you meet some pugs", "Be nice" };
        Make<GameManager>("GameManager").DateLength = 60f;
        // This is the only AnimateDialogue in this scene, and TextScreen.Read takes its letter map
        // from whichever AnimateDialogue it finds.
        Make("ResponseGenerator", null, typeof(ResponseGenerator), typeof(AnimateDialogue)).GetComponent<AnimateDialogue>().animationStyle = AnimateDialogue.AnimationStyle.Grow;

        Transform pauseCanvas = Make("PauseCanvas", Make("PauseMenu", null, typeof(PauseMenu)).transform).transform;
        var white = new Color(1f, 1f, 1f, 1f);
        Label("Resume", pauseCanvas, "Resume").color = white;
        Label("Quit", pauseCanvas, "Quit").color = white;

        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        Make<Animation>("Title", canvas);
        // TextScreen lists only texts that are not empty, so this label shows nothing until some
        // script gives it text.
        Label("QuestionAsked", canvas, string.Empty);
        Label("TextPrompt", canvas, "_");
        Label("HintArrow", canvas, "-->");
        QuestionGenerator questions = Make<QuestionGenerator>("QuestionGenerator", canvas);
        questions.TextPrefab = _textPrefab;
        questions.DefaultColor = white;
        // This differs from DefaultColor, and TextScreen marks with "> " any text whose colour
        // equals SelectedColor. The white pause labels match DefaultColor and are never marked.
        questions.SelectedColor = new Color(1f, 0.8f, 0f, 1f);
        Make("TitleTop", canvas, typeof(RectTransform));
        Make("TitleBottom", canvas, typeof(RectTransform));

        GameObject mainCamera = Make("MainCamera", null, typeof(Camera), typeof(Animation));
        mainCamera.transform.localPosition = new Vector3(0f, 1.5f, 3f);
        // Standing at z 3 and turned 180 degrees about y, the camera looks back toward the origin.
        mainCamera.transform.localRotation = Quaternion.Euler(10f, 180f, 0f);
        Make<Camera>("IntroCam");
        Make<Camera>("CreditsCam");
        Make("clockHand", Make("clock", null).transform);
        Make<AudioSource>("BellSFX");
        // TextScreen finds the date's letters by the path LettersParent/childGroup1, so renaming
        // either object empties that line.
        Make("childGroup1", Make("LettersParent", null).transform);
        Make("QuestionText", null);
        Make("IntroText", null);

        GameObject pug = Make("pugModel", null, typeof(Animator), typeof(SkinnedMeshRenderer), typeof(AnimationTriggers), typeof(DateMood));
        var reaction = new PlayingResponse();
        // All three triggers share one PlayingResponse instance, so every reaction enters and
        // exits the same object.
        foreach (string trigger in new[] { "goodReaction", "neutralReaction", "badReaction" })
            pug.GetComponent<Animator>().StateBehaviours[trigger] = reaction;
        // The pug renderer, the light source and the quality switcher all share this one material.
        // TextScreen prints the renderer's material name, so a swap to VertColourNoLighting shows
        // on screen.
        var lit = new Material { name = "VertColourLighting" };
        pug.GetComponent<SkinnedMeshRenderer>().material = lit;
        TalkingSounds();

        // Scene dressing
        Make<CameraFacingBillboard>("Billboard").m_Camera = mainCamera.GetComponent<Camera>();
        Make<FPSDisplay>("FPSDisplay");
        Make<IncrementTime>("Water").Speed = 0.5f;
        FakeLightSource light = Make<FakeLightSource>("LightSource");
        light._litMaterial = lit;
        light.transform.localPosition = new Vector3(2f, 4f, -1f);
        foreach (FlickerPosition.Type type in Enum.GetValues(typeof(FlickerPosition.Type)))
            Make<FlickerPosition>("Flicker" + type).MoveType = type;
        RepeaterBackground road = Make<RepeaterBackground>("Road");
        road.scrollSpeed = 2f;
        road.tileSizeZ = 10f;
        RepeaterScript scenery = Make<RepeaterScript>("Scenery");
        scenery._scrollSpeed = 1f;
        // Hills and Trees are created as children of the Scenery object itself.
        scenery.Backgrounds = new List<Transform> { Make("Hills", scenery.transform).transform };
        scenery.Foregrounds = new List<Transform> { Make("Trees", scenery.transform).transform };
        QualitySettingShaderChange quality = Make<QualitySettingShaderChange>("QualitySettings");
        quality.PugModel = pug.GetComponent<SkinnedMeshRenderer>();
        quality.VertColourLighting = lit;
        quality.VertColourNoLighting = new Material { name = "VertColourNoLighting" };
    }

    /// <summary>
    /// This scene has no LettersParent or QuestionText, so TextScreen's date and asked lines read
    /// empty here; IntroText is read through this scene's AnimateDialogue.
    /// </summary>
    private static void BuildEndCredits()
    {
        Make<Animation>("Title");
        Make("IntroText", null);
        Make<AnimateDialogue>("AnimateDialogue").Intro = true;
        TalkingSounds();
        Make<EndCredits>("EndCredits").Credits = new[] { "Thank you for dating", "Made with pugs", "Written by the pug team", "Come back soon" };
    }
}
