// The console host: does Unity's part of running the game and no more. It builds each scene's
// objects when the stand-in says the scene loaded (Scenes), reads the player's actions from
// standard input, one a line, and lets the game run; the stand-in prints what the screens show.
//   OBJECT MESSAGE [VALUE]   sends MESSAGE to the active object named OBJECT
//   wait SECONDS             lets the game run
//   mouse X Y                moves the pointer (world units)
//   scene NAME               opens a scene as the editor would
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Install();
        SceneManager.LoadScene("Loading");
        StandIn.Run(0.02f);
        string line;
        while (!StandIn.Quitted && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
        PlayerPrefs.Save();
    }

    // One player's action, then one frame so that it takes effect.
    public static void Do(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "wait":
                StandIn.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture),
                    float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                return;
            case "scene":
                SceneManager.LoadScene(words[1]);
                break;
            default:
                GameObject target = GameObject.Find(words[0]);
                if (target == null)
                {
                    Console.WriteLine("no active object " + words[0]);
                    return;
                }
                if (words.Length > 2)
                {
                    target.SendMessage(words[1], Value(string.Join(" ", words, 2, words.Length - 2)));
                }
                else
                {
                    target.SendMessage(words[1]);
                }
                break;
        }
        StandIn.Run(0.02f);
    }

    private static object Value(string text)
    {
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
        {
            return i;
        }
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            return f;
        }
        if (bool.TryParse(text, out bool b))
        {
            return b;
        }
        return text;
    }
}
