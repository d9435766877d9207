// The console start: does Unity's part for the scene (builds its objects and runs the frames) and reads
// one command a line; after each command it runs one second of frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    static bool quit;

    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Application.platform = args.Contains("IPhonePlayer") ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
        PlayerPrefs.Load(Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.txt");
        Application.quitting += () => quit = true;
        Build(args.Contains("TestCase") ? "TestCase" : "Main");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            PlayerPrefs.Save();
        }
        PlayerPrefs.Save();
    }

    /// <summary>Creates the scene's objects, as its file would, and runs its first second.</summary>
    public static void Build(string scene)
    {
        new GameObject("AppUtils").AddComponent<AppUtils>();
        if (scene == "TestCase")
            new GameObject("TestCase").AddComponent<TestCase>();
        else
        {
            new GameObject("SoundManager").AddComponent<SoundManager>();
            new GameObject("LORVOTEC").AddComponent<LORVOTEC>();
            new GameObject("Canvas").AddComponent<MyCanvas>();
        }
        Engine.Run(1);
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click": Click(words[1]); break;
            case "tap": Input.ReleaseTouch(float.Parse(words[1]) * Screen.width, Screen.height / 2); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1])); break;
            case "wait": Engine.Run(double.Parse(words[1])); break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); break;
            case "send": GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null); break;
            case "screen": PrintScreen(); break;
            case "quit": quit = true; return;
            default: Console.WriteLine("commands: click NAME, tap X, key NAME, wait S, pause, resume, send OBJECT METHOD [ARG], screen, quit"); return;
        }
        Engine.Run(1);
    }

    /// <summary>
    /// Presses the button wired to the public method NAME of the topmost view or dialog under the canvas
    /// that takes clicks, else the GUI button labelled NAME.
    /// </summary>
    static void Click(string name)
    {
        var canvas = MyCanvas.Main == null ? null : MyCanvas.Main.transform;
        var top = canvas == null ? null : Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(canvas.childCount - 1 - i).gameObject)
            .FirstOrDefault(o => o.activeSelf && (o.GetComponent<CanvasGroup>() == null || o.GetComponent<CanvasGroup>().blocksRaycasts));
        var behaviour = top == null ? null : top.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(name, Type.EmptyTypes) != null);
        if (behaviour == null)
        {
            Input.PressButton(name);
            return;
        }
        var button = Enumerable.Range(0, top.transform.childCount).Select(i => top.transform.GetChild(i).GetComponent<Button>())
            .FirstOrDefault(b => b != null && b.onClick == name);
        if (button != null && !(button.gameObject.activeSelf && button.interactable))
        {
            Console.WriteLine(name + ": the button is off");
            return;
        }
        try
        {
            behaviour.GetType().GetMethod(name, Type.EmptyTypes).Invoke(behaviour, null);
        }
        catch (TargetInvocationException e)
        {
            throw e.InnerException;
        }
    }

    static void PrintScreen()
    {
        foreach (var music in GameObject.Find("SoundManager")?.GetComponents<AudioSource>().Where(s => s.loop) ?? Enumerable.Empty<AudioSource>())
            Console.WriteLine("music volume " + music.volume);
        if (MyCanvas.Main != null)
            Print(MyCanvas.Main.transform, "");
    }

    static void Print(Transform parent, string indent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            var child = parent.GetChild(i).gameObject;
            if (!child.activeSelf)
                continue;
            var group = child.GetComponent<CanvasGroup>();
            var text = child.GetComponent<Text>();
            var button = child.GetComponent<Button>();
            Console.WriteLine(indent + child.name + (text == null ? "" : " \"" + text.text + "\"")
                + (button == null ? "" : button.interactable ? " [button]" : " [button off]")
                + (group == null ? "" : " alpha " + group.alpha.ToString("0.##")));
            if (group == null || group.alpha > 0 || parent != MyCanvas.Main.transform)
                Print(child.transform, indent + "  ");
        }
    }
}
