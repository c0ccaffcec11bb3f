// The start: loads the first scene, then reads commands from standard input, one a line, and runs
// the frames they ask for (60 a second), as the engine's player would.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
    public const string Commands = "wait S | tap [X Y] | space | click NAME | look | quit";

    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadLevel(Scenes.First);
        Engine.Frame();
    }

    /// <summary>Runs one command; returns what it prints (look's screen, or why it did nothing).</summary>
    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i, float otherwise) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : otherwise;
        switch (words.FirstOrDefault())
        {
            case "wait":
                Engine.Run(Number(1, 1));
                return "";
            case "tap":
                Input.Tap(new Vector3(Number(1, Screen.width / 2f), Number(2, Screen.height / 2f), 0));
                Engine.Frame();
                return "";
            case "space":
                Input.Press(KeyCode.Space);
                Engine.Frame();
                Input.Release(KeyCode.Space);
                Engine.Frame();
                return "";
            case "click":
                string name = string.Join(" ", words.Skip(1));
                UIButton button = Engine.Active<UIButton>().FirstOrDefault(b => Shown(b) && b.name == name);
                if (button == null) return "no active button " + name + "\n";
                Engine.Call(button.onClick);
                return "";
            case "look":
                return Look();
            case null:
                return "";
            default:
                return "commands: " + Commands + "\n";
        }
    }

    /// <summary>Not inside a closed window (one scaled to nothing).</summary>
    static bool Shown(Component c)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
            if (t.GetComponent<WinDoOpen>() != null && t.localScale.x <= 0) return false;
        return true;
    }

    /// <summary>The screen as text: labels, sprites, keys, the hand, the window, buttons, sound.</summary>
    public static string Look()
    {
        StringBuilder screen = new StringBuilder("scene " + Engine.scene + "\n");
        foreach (UILabel label in Engine.Active<UILabel>().Where(l => Shown(l) && !string.IsNullOrEmpty(l.text)))
            screen.Append("label " + label.name + " [" + label.color + "]: " + label.text + "\n");
        foreach (UISprite sprite in Engine.Active<UISprite>().Where(Shown))
            screen.Append("sprite " + sprite.name + ": " + sprite.spriteName + "\n");
        string keys = string.Join(" ", Engine.Active<Renderer>().Select(r => r.name + "=" + r.material.mainTexture?.name));
        if (keys.Length > 0) screen.Append("keys: " + keys + "\n");
        GameObject hand = Engine.Objects.FirstOrDefault(o => o.name == "grannyHand");
        if (hand != null) screen.Append("hand: " + hand.transform.position + "\n");
        foreach (WinDoOpen window in Engine.Active<WinDoOpen>().Where(w => w.transform.localScale.x > 0))
            foreach (Transform panel in window.transform)
                if (panel.gameObject.activeSelf) screen.Append("window: " + panel.name + "\n");
        screen.Append("buttons: " + string.Join(" ", Engine.Active<UIButton>().Where(Shown).Select(b => b.name)) + "\n");
        if (SoundManager.instanc != null)
            screen.Append($"sound: ambient {SoundManager.instanc.sfx_ambient.volume:0.00}, wind {(SoundManager.instanc.sfx_wind.isPlaying ? SoundManager.instanc.sfx_wind.volume : 0):0.00}\n");
        return screen.ToString();
    }

    static void Main()
    {
        Start();
        Console.WriteLine("commands: " + Commands);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.Write(Do(line));
    }
}
