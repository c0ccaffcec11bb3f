// The engine's part of the game: builds in code the three scenes the scripts name, with the
// objects and inspector values the scripts read. Art is a blank placeholder: textures and sprites
// only have names. The layout is the screen's (1280 by 800), one unit a pixel, centred.
using System;
using UnityEngine;

public static class Scenes
{
    public const string First = "Intro";

    public static void Register()
    {
        Engine.Register(First, Intro);
        Engine.Register("StartMenu", StartMenu);
        Engine.Register("mainScene", MainScene);
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static UILabel Label(string name, GameObject parent, float y, string text = "")
    {
        UILabel label = Make(name, parent, 0, y).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UIButton Clickable(GameObject o, Action click)
    {
        UIButton button = o.AddComponent<UIButton>();
        button.onClick = click;
        return button;
    }

    static Collider Box(GameObject o, float width, float height, float depth, bool trigger)
    {
        Collider box = o.AddComponent<Collider>();
        box.size = new Vector3(width, height, depth);
        box.isTrigger = trigger;
        return box;
    }

    static AudioSource Source(GameObject parent, string name, float volume = 1)
    {
        AudioSource source = Make(name, parent).AddComponent<AudioSource>();
        source.volume = volume;
        return source;
    }

    static void Intro()
    {
        Make("FirstIntro").AddComponent<FirstIntro>();

        GameObject kept = Make("AppStore");
        kept.AddComponent<AppStore>();
        kept.AddComponent<iOSGameCenter>();
        kept.AddComponent<ChartBoostPlug>();
        kept.AddComponent<InteractiveConsole>();
        kept.AddComponent<GoogleIABEventListener>();

        GameObject sound = Make("SoundManager");
        SoundManager sounds = sound.AddComponent<SoundManager>();
        sounds.sfx_ambient = Source(sound, "ambient", 0);
        sounds.sfx_ambient.Play(); // plays on awake, looping
        sounds.sfx_wind = Source(sound, "wind", 0);
        sounds.sfx_successes = new[] { Source(sound, "success1"), Source(sound, "success2"), Source(sound, "success3") };
        sounds.sfx_fails = new[] { Source(sound, "fail1"), Source(sound, "fail2") };
        sounds.sfx_mouseclick1 = Source(sound, "mouseclick1");
        sounds.sfx_mouseclick2 = Source(sound, "mouseclick2");
    }

    /// <summary>The in-app window, closed (scale 0), with one child panel a name.</summary>
    static GameObject Window(params string[] panels)
    {
        GameObject window = Make("Window");
        window.AddComponent<WinDoOpen>();
        window.transform.localScale = new Vector3(0, 0, 1);
        foreach (string panel in panels) Make(panel, window);
        return window;
    }

    static void Dialogs()
    {
        Make("InGameStore").AddComponent<InGameStore>();
        GameObject dialog = Make("Dialog");
        Dialog box = dialog.AddComponent<Dialog>();
        box.text = Label("DialogText", dialog, 0);
        Clickable(dialog, box.Clicked);
    }

    static GameObject Child(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
            if (child.name == name) return child.gameObject;
        return null;
    }

    static void StartMenu()
    {
        GameObject window = Window("misc", "credits", "besttext");
        MenuMenager menu = Make("MenuMenager").AddComponent<MenuMenager>();
        menu.textfield = Label("textfield", Child(window, "besttext"), 0);

        GameObject logout = Make("logoutDialog");
        menu.logoutDialog = logout.AddComponent<UISprite>();
        menu.logoutDialog.spriteName = "logout_dialog";

        string[] names = { "StartGame", "besttext", "misc", "credits", "exitInapp", "Facebook", "Leaderboard",
            "logout", "MoreGame", "AdRemove", "Restorepurchases", "logoutOK" };
        foreach (string name in names)
        {
            NotifyButton button = Make(name, name == "logoutOK" ? logout : null).AddComponent<NotifyButton>();
            button.nameOfKlickButton = name;
            Clickable(button.gameObject, button.ProcesClick);
        }
        Dialogs();
    }

    static GameObject KeyHit(string name, GameObject parent)
    {
        GameObject o = Make(name, parent);
        keyHit hit = o.AddComponent<keyHit>();
        hit.keyName = name;
        Clickable(o, hit.ProcesClick);
        return o;
    }

    static void MainScene()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<StateInput>();

        GameObject touch = Make("TouchInput", null, 0, 0, 450); // behind everything
        touch.AddComponent<Button>();
        Box(touch, 1280, 800, 1, false);

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.pausegame = false;
        game.MainCamera = camera;
        game.touchInput = touch;

        game.backGround = Make("backGround", null, 0, 0, 500).transform;
        game.keyrow3 = Make("keyrow3", null, 0, 120, 400).transform;
        game.keyrow2 = Make("keyrow2", null, 0, 60, 350).transform;
        game.keyrow1 = Make("keyrow1", null, 0, 0, 320).transform;
        GameObject row0 = Make("keyrow0", null, 0, -150, 283.456f);
        game.keyrow0 = row0.transform;

        GameObject hand = Make("grannyHand", null, 0, 100, 283.456f);
        Box(hand, 40, 40, 100, true);
        GameObject arm = Make("arm", hand);
        arm.transform.eulerAngles = new Vector3(0, 0, 180);
        arm.AddComponent<MovingSide>();
        GameObject handSprite = Make("Hand", arm, 0, 0);
        handSprite.AddComponent<UISprite>().spriteName = "granny_hand";
        game.grannyHand = hand;
        game.Hand = handSprite;
        game.leftSide = Make("leftSide", null, -560, 0);
        game.rightSide = Make("rightSide", null, 560, 0);

        Texture2D green = new Texture2D { name = "key_green" }, red = new Texture2D { name = "key_red" };
        string[] letters = { "Q", "W", "E", "R", "T" };
        game.goal_green_key = green;
        game.regular_key = new Texture2D[letters.Length];
        game.button = new GameObject[letters.Length];
        game.keys = new key[letters.Length];
        for (int i = 0; i < letters.Length; i++)
        {
            GameObject k = Make(letters[i], row0, -400 + 200 * i, -0.28f);
            game.regular_key[i] = new Texture2D { name = "key_" + letters[i] };
            k.AddComponent<Renderer>().material.mainTexture = game.regular_key[i];
            Box(k, 160, 60, 100, true);
            CollisionDetect detect = k.AddComponent<CollisionDetect>();
            detect.keyPosition = i;
            detect.grannyHand = hand;
            ErrorKeyEffect effect = k.AddComponent<ErrorKeyEffect>();
            effect.keyBtn = k;
            effect.error_red_key = red;
            effect.regular_gray_key = game.regular_key[i];
            effect.goal_green_key = green;
            effect.keyPozLocal = i;
            game.button[i] = k;
            game.keys[i] = new key();
        }

        GameObject labels = Make("Labels");
        game.text = Label("text", labels, 300);
        game.text2 = Label("text2", labels, 240);
        game.text3 = Label("text3", labels, 180);
        game.text4 = Label("text4", labels, 120);
        game.text.color = game.text2.color = Color.black;
        foreach (var (label, color) in new[] { (game.text, Color.black), (game.text2, new Color(0.48f, 0.87f, 0.004f, 1)) })
        {
            LabelColoreChange blink = label.gameObject.AddComponent<LabelColoreChange>();
            blink.uilabelcolore = label;
            blink.newColor = color; // the count's green, as TextSetUp sets it
            blink.blinktime = 3;
        }
        game.easyTips = new[] { "Tip: tap once to turn the hand." };
        game.mediumTips = new[] { "Tip: turn early, the hand keeps swinging." };
        game.hardTips = new[] { "Tip: a right key takes one mistake back." };
        game.extremeTips = new[] { "Tip: Granny has more to say, keep typing." };

        game.PauseButton = KeyHit("pause", null);
        game.PauseGroup = Make("PauseGroup");
        foreach (string name in new[] { "resume", "replay", "home" }) KeyHit(name, game.PauseGroup);
        game.readTextBtnPause = KeyHit("endreadtext", game.PauseGroup).GetComponent<UIButton>();
        game.gameOverScreen = Make("GameOverScreen");
        foreach (string name in new[] { "replay", "home", "sharefacebook", "adremove", "endreadtext" }) KeyHit(name, game.gameOverScreen);

        GameObject tutorial = Make("TutorialGroup");
        TutorialMenager tutor = tutorial.AddComponent<TutorialMenager>();
        tutor.TutorialGrup = tutorial;
        GameObject image = Make("TutorialImage", tutorial);
        tutor.image = image.AddComponent<UISprite>();
        tutor.image.spriteName = "granny_tut_01";
        Clickable(image, tutor.ChangeImage);
        game.TutorialGroup = tutorial;
        tutorial.SetActive(false);

        Make("GameOverButtonsMenager").AddComponent<GameOverButtonsMenager>();
        GameObject window = Window("endreadtext");
        GameObject panel = Child(window, "endreadtext");
        game.read_text = Label("read_text", panel, 0);
        Clickable(Make("close", panel), () => window.GetComponent<WinDoOpen>().SideSwitch(2));
        Dialogs();
    }
}
