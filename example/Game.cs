/*
 * Drives the game from standard input: Main builds the first scene, runs a frame so its scripts
 * start, and prints the visible state. It then applies each input line and prints the state again,
 * until input ends or a script quits. Commands either set Input state that scripts read on later
 * frames, run frames through Engine.Frame, or call a public parameterless method on every active
 * script as a UI button would. Show lists only active objects, so prefabs kept out of the scene
 * and children of hidden panels are not printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: starts the game in the main menu, then reads one command a line from standard
/// input (click METHOD, axis NAME VALUE, press NAME, frames N) and prints what a player would see.
/// </summary>
public static class Game
{
    public static void Main()
    {
        // Makes float parsing and the 0.00 formats in Show use a dot whatever the machine's
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Console.WriteLine(Show());
        // hasQuit is checked before each read, so a command that quits still has its state printed
        // and then ends the loop.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            try
            {
                Do(line);
            }
            catch (Exception exception)
            {
                Console.WriteLine("error: " + line + ": " + exception.Message);
            }
            Console.WriteLine(Show());
        }
    }

    public static void Start()
    {
        Engine.Reset();
        Engine.sceneLoaded = Scenes.Build;
        SceneManager.LoadScene(0);
        Run(1);
    }

    public static void Do(string command)
    {
        // A blank line yields no words, so FirstOrDefault gives null and the default branch
        // reports it; a missing argument throws and Main prints the error.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "click":
                Click(words[1]);
                break;
            case "axis":
                Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "press":
                // The press is cleared at the end of the next frame, so scripts see it only once a
                // frames or click command runs frames.
                Input.PressButton(words[1]);
                break;
            case "frames":
                Run(int.Parse(words[1]));
                break;
            default:
                Console.WriteLine("error: unknown command: " + command);
                break;
        }
    }

    /// <summary>
    /// A UI button: calls the public method on each script of the scene that has it, within a frame.
    /// </summary>
    static void Click(string method)
    {
        List<MonoBehaviour> scripts = Engine.objects.Where(gameObject => gameObject.activeInHierarchy)
            .SelectMany(gameObject => gameObject.GetComponents<MonoBehaviour>())
            .Where(script => script.GetType().GetMethod(method, Type.EmptyTypes) != null).ToList();
        if (scripts.Count == 0)
        {
            Console.WriteLine("error: no script of scene " + SceneManager.GetActiveScene().buildIndex + " has " + method);
            return;
        }
        // All matching scripts are called before the single frame, in object order and then in
        // component order.
        scripts.ForEach(script => script.GetType().GetMethod(method, Type.EmptyTypes).Invoke(script, null));
        Run(1);
    }

    /// <summary>
    /// Runs the frames, and one more after each scene load so that the new scene has started.
    /// </summary>
    static void Run(int frames)
    {
        bool loaded = false;
        // Example: for frames 2 where the second frame loads a scene, loaded is still true when i
        // reaches 2, so a third frame runs Start on the new scene.
        for (int i = 0; i < frames || loaded; i++)
        {
            loaded = Engine.Frame();
        }
    }

    public static string Show()
    {
        List<GameObject> shown = Engine.objects.Where(gameObject => gameObject.activeInHierarchy).ToList();
        var lines = new List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
        foreach (Text label in shown.SelectMany(gameObject => gameObject.GetComponents<Text>()))
        {
            lines.Add(label.gameObject.name + ": " + label.text);
        }
        // Images under a Player, its healthbar and hp indicator, are left out here; the player
        // line reports the bar instead.
        foreach (Image image in shown.SelectMany(gameObject => gameObject.GetComponents<Image>()).Where(image => image.GetComponentInParent<Player>() == null))
        {
            lines.Add($"{image.gameObject.name} fill {image.fillAmount:0.00}");
        }
        if (Scenes.panels.Count > 0)
        {
            lines.Add("panels: " + string.Join(", ", Scenes.panels.Select(panel => panel.name + (panel.activeInHierarchy ? " shown" : " hidden"))));
        }
        foreach (Player player in shown.Select(gameObject => gameObject.GetComponent<Player>()).Where(player => player != null))
        {
            lines.Add($"player {player.pNumber} at {player.transform.position} hp {player.curHp} bar {player.healthbar.fillAmount:0.00}"
                + $" velocity {player.GetComponent<Rigidbody2D>().velocity} facing {(player.dir < 0 ? "left" : "right")}"
                + $" grounded {player.grounded} shielding {player.isShielding}");
        }
        if (Camera.main != null)
        {
            lines.Add("camera at " + Camera.main.transform.position);
        }
        return string.Join(Environment.NewLine, lines);
    }
}
