// The start: plays the host's part of Unity. It loads the game scene, plays it at 60 frames a second of
// game time with no real waiting, reads the player's input as typed lines and prints the screen after
// each line.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Facebook.Unity;
using Together;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Launch();
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.Write(Screen());
        }
    }

    public static void Launch()
    {
        SceneManager.Register(0, Scene.Build);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>
    /// click NAME, hold SECONDS, wait SECONDS, key NAME, pause, resume, hide, show, ad NAME.
    /// </summary>
    public static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "", name = words.Length == 2 ? words[1] : null;
        bool alone = words.Length == 1;
        MethodInfo button = name == null ? null : typeof(Manager).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
        FieldInfo callback = name == null ? null : typeof(TGSDK).GetField(name);
        if ((command == "hold" || command == "wait") && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
        {
            if (command == "hold")
                Input.Press(KeyCode.Mouse0);
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Engine.Frame();
            if (command == "wait")
                return;
            Input.Release(KeyCode.Mouse0);
        }
        else if (command == "key" && (name == "C" || name == "Space"))
        {
            KeyCode key = Enum.Parse<KeyCode>(name);
            Input.Press(key);
            Engine.Frame();
            Input.Release(key);
        }
        else if (command == "click" && button != null)
            button.Invoke(Manager._Manager, null);
        else if (alone && (command == "pause" || command == "resume"))
            Engine.Broadcast("OnApplicationPause", command == "pause");
        else if (alone && (command == "hide" || command == "show"))
            FB.OnHideUnity?.Invoke(command == "show");
        else if (command == "ad" && callback != null)
            (callback.GetValue(null) as Action<string>)?.Invoke("");
        else
        {
            Console.WriteLine("Can't read \"" + line + "\": try click NAME, hold SECONDS, wait SECONDS, key C, pause, resume, hide, show or ad NAME.");
            return;
        }
        // The frame in which the input lands.
        Engine.Frame();
    }

    /// <summary>
    /// Every active Text as "Name: text", and every active Image that has a sprite as "Name: sprite".
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            if (g is Text text)
                screen.AppendLine("  " + g.gameObject.name + ": " + text.text.Replace("\n", " "));
            else if (g is Image image && image.sprite != null)
                screen.AppendLine("  " + g.gameObject.name + ": " + image.sprite.name);
        }
        return screen.ToString();
    }
}
