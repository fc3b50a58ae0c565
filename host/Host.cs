// The start: plays the Unity player. Builds the first scene, runs its first frame and reads
// commands, one a line, until the end of input or quit (README).
using System;
using UnityEngine;

public static class Host
{
    public static void Main(string[] args)
    {
        // Start registers the scenes, loads the chosen one (GameStart by default) and runs one
        // frame, so every script's Start has run before the first command.
        Start(args.Length > 0 ? args[0] : "GameStart");
        string line;
        // Engine.quit is checked before each read, so after a command quits no further line is
        // consumed.
        while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A failing command, such as frames abc where int.Parse throws, only prints its error,
            // and the loop goes on.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Every command but frames names an object in its second word; a missing one prints a line
        // and leaves target null.
        GameObject target = words.Length > 1 && words[0] != "frames" ? Find(words[1]) : null;
        switch (words[0])
        {
            case "press":
                target?.SendMessage(words[2]);
                break;
            case "frames":
                for (int i = int.Parse(words[1]); i > 0; i--)
                    Engine.Frame();
                break;
            case "tap":
                // Scripts see the touch only in this one frame's Update.
                Input.touchCount = 1;
                Engine.Frame();
                Input.touchCount = 0;
                break;
            case "hit":
                if (target != null)
                    Engine.Collide(Find("Player"), target);
                break;
            case "where":
                if (target != null)
                    Console.WriteLine(words[1] + " " + target.transform.position);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
            Console.WriteLine("no object " + name);
        return found;
    }
}
