/*
 * Drives the game from typed lines. It fixes the culture, registers the scene builders, asks for
 * the main menu and runs one frame, since a scene load takes effect only at the end of a frame.
 * Each line read is split on spaces and handed to Run. Run feeds key and axis input, advances
 * frames, calls a public parameterless method declared on the first scene script that has one, or
 * prints the state through Show. Any line Run rejects reprints the usage.
 */
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Console = System.Console;
using Object = UnityEngine.Object;

/// <summary class="Program">
/// the start: plays the game from typed commands, one a line, until the input ends or the game quits
/// </summary>
public static class Program
{
    const string Usage = "commands: press KEY | release KEY | axis NAME VALUE | frames N | click METHOD | show";

    public static void Main()
    {
        // The invariant culture makes float.TryParse read 0.5 with a dot, and makes printed
        // numbers use dots on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        Console.WriteLine(Usage);
        while (!Application.quitRequested && Console.ReadLine() is string line)
        {
            if (!Run(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine(Usage);
        }
    }

    static bool Run(string[] words)
    {
        switch (words.FirstOrDefault())
        {
            case "press" when words.Length == 2 && System.Enum.TryParse(words[1], out KeyCode key):
                Input.Press(key);
                return true;
            case "release" when words.Length == 2 && System.Enum.TryParse(words[1], out KeyCode key):
                Input.Release(key);
                return true;
            // The axis name may hold spaces: every word between the command and the last one is
            // joined, so "axis Mouse X 0.5" sets "Mouse X" to 0.5.
            case "axis" when words.Length > 2 && float.TryParse(words[^1], out float value):
                Input.SetAxis(string.Join(' ', words[1..^1]), value);
                return true;
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int count):
                // A count of zero or less runs no frame but still counts as a valid command.
                for (int i = 0; i < count && !Application.quitRequested; i++)
                    Engine.Frame();
                return true;
            case "click" when words.Length == 2:
                // A button calls a public method of a component of the scene; the frame it is
                // clicked in runs.
                var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                var button = Object.FindObjectsOfType<MonoBehaviour>()
                    .Select(b => (behaviour: b, method: b.GetType().GetMethod(words[1], flags, System.Type.EmptyTypes)))
                    .FirstOrDefault(b => b.method != null);
                button.method?.Invoke(button.behaviour, null);
                Engine.Frame();
                // With no matching method nothing is invoked, yet the frame still runs, and
                // returning false makes the usage print.
                return button.method != null;
            case "show" when words.Length == 1:
                Show();
                return true;
        }
        return false;
    }

    /// <summary function="Show">
    /// what the screen shows
    /// </summary>
    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, cursor {Cursor.lockState}" + (Camera.main == null ? "" : $", field of view {Camera.main.fieldOfView}"));
        foreach (var affichage in Object.FindObjectsOfType<AffichageBalle>())
            Console.WriteLine(affichage.texteBalle.text);
        foreach (var player in Object.FindObjectsOfType<PlayerController>())
            Console.WriteLine($"player: health {player.health}, position {player.transform.position}, y scale {player.transform.localScale.y}");
        foreach (var ennemie in Object.FindObjectsOfType<Ennemie>())
            Console.WriteLine($"enemy {ennemie.ennemyID}: health {ennemie.health}, position {ennemie.transform.position}");
        Transform[] objects = Object.FindObjectsOfType<Transform>();
        int capsules = objects.Count(t => t.name == "Capsule");
        if (capsules > 0)
            Console.WriteLine($"capsules: {capsules}, bullets: {objects.Count(t => t.CompareTag("Bullet"))}");
    }
}
