using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. Usage: Example HOST_JSON [PREFS_JSON], then commands on
/// standard input, one a line: tap OBJECT METHOD [ARG...], open OBJECT, close OBJECT, on OBJECT,
/// wait SECONDS, pause, resume, show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        GameScene.Start(File.ReadAllText(args[0]), args.Length > 1 ? args[1] : null);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }
        }
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "tap":
                GameScene.Tap(words[1], words[2], words.Skip(3).ToArray());
                break;
            case "open":
            case "close":
                GameScene.Find(words[1]).SetActive(words[0] == "open");
                break;
            case "on":
                var toggle = GameScene.Find(words[1]);
                foreach (var sibling in toggle.transform.parent.gameObject.GetComponentsInChildren<Toggle>(true))
                {
                    sibling.isOn = sibling.gameObject == toggle;
                }
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                return;
            case "pause":
            case "resume":
                Engine.Pause(words[0] == "pause");
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command");
                return;
        }
        Engine.Frame();
    }

    static void Show()
    {
        foreach (var g in Engine.All(true))
        {
            var shows = "";
            foreach (var c in g.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text text:
                        shows += " text \"" + text.text.Replace("\n", "\\n") + "\"";
                        break;
                    case Image image when image.sprite != null:
                        shows += " sprite " + image.sprite.name;
                        break;
                    case SpriteRenderer renderer when renderer.sprite != null:
                        shows += " sprite " + renderer.sprite.name;
                        break;
                    case RawImage raw when raw.texture != null:
                        shows += " texture " + raw.texture.name;
                        break;
                    case Animator animator when animator.playing != null:
                        shows += " clip " + animator.playing;
                        break;
                    case AudioSource audio when audio.isPlaying:
                        shows += " playing";
                        break;
                    case ShowFPS _:
                        shows += string.Concat(GUI.labels.Select(l => " label \"" + l.text + "\" " + l.color));
                        break;
                }
            }
            Console.WriteLine(GameScene.PathOf(g) + shows);
        }
    }
}
