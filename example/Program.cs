// The start: a console program that does the engine's part and no more. It creates the scene's two
// objects, runs frames, and reads one command a line from standard input:
//   <object> <method> [argument]   the engine's SendMessage to a named object (a path such as
//                                  UIGame/m_tabView is looked up below the first name); the argument
//                                  is an int when it reads as one, else a string
//   escape                         presses the Escape key for the next frame
//   frame                          runs a frame
// After each command it runs a frame and prints the screen: the active objects with their texts
// and sprite names.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        new GameObject("SceneMaster").AddComponent<GameSceneMaster>();
        new GameObject("UnityDeeplinks").AddComponent<UnityDeeplinks>();
        Engine.RunFrame();
        Console.Write(Engine.Dump());

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }

            Console.WriteLine($"> {line}");
            try
            {
                if (line == "escape")
                {
                    Engine.PressKey(KeyCode.Escape);
                }
                else if (line != "frame")
                {
                    string[] parts = line.Split(' ', 3);
                    GameObject target = GameObject.Find(parts[0]);
                    if (target == null)
                    {
                        Console.WriteLine($"no active object {parts[0]}");
                        continue;
                    }
                    int number;
                    object argument = parts.Length < 3 ? null : int.TryParse(parts[2], out number) ? number : parts[2];
                    target.SendMessage(parts[1], argument);
                }
                Engine.RunFrame();
            }
            catch (Exception e)
            {
                Console.WriteLine($"error: {(e.InnerException ?? e).Message}");
            }
            Console.Write(Engine.Dump());
        }
    }
}
