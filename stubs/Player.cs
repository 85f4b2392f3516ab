// Stand-in for Unity's player, the host program: it loads scene 0, then passes on the user's
// commands, typed one a line, runs the frames and prints the screen after each.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Frames here all last 1/64 s, unlike Unity's varying frames, so a wait of 0.1 s runs 7 frames
    /// (0.109 s).
    /// </summary>
    public const float Step = 1 / 64f;

    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static string Start()
    {
        Engine.LoadScene(0);
        Engine.Frame(Step);
        return Screen();
    }

    // tap NAME, slide NAME VALUE or wait SECONDS; gives the screen, or says what it can't do
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject target = words.Length > 1 ? Engine.objects.FindLast(o => o.name == words[1] && o.activeSelf) : null;
        Slider slider = target?.GetComponent<Slider>();
        float number = 0;
        int frames = 1;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "tap" when target?.button != null && Engine.Send(target, target.button):
                break;
            case "slide" when slider != null && words.Length > 2 && float.TryParse(words[2], out number):
                slider.value = number;
                break;
            case "wait" when words.Length > 1 && float.TryParse(words[1], out number):
                frames = (int)Math.Ceiling(number / Step);
                break;
            default:
                return "can't: " + command;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(Step);
        }
        return Screen();
    }

    // each active object that shows something, one a line, by its path
    public static string Screen()
    {
        List<string> lines = new List<string> { "--" };
        Engine.objects.FindAll(o => o.transform.parent == null).ForEach(o => Print(o, "", lines));
        return string.Join("\n", lines);
    }

    private static void Print(GameObject go, string path, List<string> lines)
    {
        if (!go.activeSelf) return;
        path += go.name;
        List<string> shows = go.components.ConvertAll(c => c.Show()).FindAll(s => s != null);
        if (shows.Count > 0) lines.Add(path + "  " + string.Join("  ", shows));
        go.transform.children.ForEach(c => Print(c.gameObject, path + "/", lines));
    }
}
