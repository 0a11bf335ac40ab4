// The host's part, as the Unity player would do it: starts a scene, reads four gamepads from typed lines, runs the frames and prints the screen as text.
using System;
using System.Globalization;
using System.Linq;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static InputDevice[] Pads;

    // Reads lines until the input ends or the game quits
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("Can't do '" + line + "': " + exception.Message);
            }
        }
    }

    // Starts the game afresh in the named scene, with four gamepads attached and none of them active yet
    public static void Start(string scene)
    {
        Scenes.Register();
        Pads = Enumerable.Range(1, 4).Select(number => new InputDevice("Gamepad " + number)).ToArray();
        InputManager.ActiveDevice = new InputDevice("None");
        Engine.Play(scene);
        Print();
    }

    // One typed line: "N D.Control=V W=1 ...", "click Object Method" or "screen W H"; # and blank lines are passed over
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        if (words[0] == "click")
        {
            MonoBehaviour script = GameObject.Find(words[1]).GetComponent<MonoBehaviour>();
            script.GetType().GetMethod(words[2]).Invoke(script, null);
        }
        else if (words[0] == "screen")
        {
            Screen.width = int.Parse(words[1]);
            Screen.height = int.Parse(words[2]);
        }
        else
        {
            foreach (string[] setting in words.Skip(1).Select(word => word.Split('=')))
            {
                float value = float.Parse(setting[1], CultureInfo.InvariantCulture);
                string[] control = setting[0].Split('.');
                if (control.Length == 2)
                {
                    Pads[int.Parse(control[0]) - 1].Set(control[1], value);
                }
                else if (value != 0)
                {
                    Engine.KeysHeld.Add(Enum.Parse<KeyCode>(setting[0]));
                }
                else
                {
                    Engine.KeysHeld.Remove(Enum.Parse<KeyCode>(setting[0]));
                }
            }
            for (int frame = int.Parse(words[0]); frame > 0 && !Engine.Quit; frame--)
            {
                Engine.Frame();
            }
        }
        Print();
    }

    // The scene's name, the camera's rect, each active object that draws, then the gizmos
    public static void Print()
    {
        Camera camera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}, camera x {1:F2} y {2:F2} w {3:F2} h {4:F2}",
            SceneManager.GetActiveScene().name, camera?.rect.x, camera?.rect.y, camera?.rect.width, camera?.rect.height));
        foreach (GameObject drawn in Engine.ActiveObjects())
        {
            Sprite sprite = drawn.GetComponent<SpriteRenderer>()?.sprite;
            Text text = drawn.GetComponent<Text>();
            string path = drawn.name;
            float facing = drawn.transform.localScale.x;
            for (Transform parent = drawn.transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
                facing *= parent.localScale.x;
            }
            if (sprite != null)
            {
                Console.WriteLine(path + " " + (Vector2)drawn.transform.position + " " + sprite.name + (facing < 0 ? " flipped" : ""));
            }
            else if (text != null)
            {
                Console.WriteLine(path + " " + (Vector2)drawn.transform.position + " \"" + text.text.TrimEnd().Replace("\n", " / ") + "\"");
            }
        }
        Engine.DrawGizmos();
    }
}
