// The host: does the Unity editor's part for the engine's stand-in in stubs/: builds the two scenes
// the scripts load and plays them from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Maps each clickable button name to its handler. Each scene builder replaces the whole map, so
/// "click" reaches only the buttons of the scene built last.
/// </summary>
public static class Host
{
    static Dictionary<string, Action> buttons;

    // Each object is tagged with its name; a width and a height give it a collider.
    static GameObject Make(string name, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        // A zero width leaves size.x at 0, and the engine's collision pass skips such objects, so
        // only objects given a width can touch. The z size is always 0.
        var g = new GameObject(name) { tag = name, size = new(width, height, 0) };
        g.transform.position = new(x, y, 0);
        return g;
    }

    /// <summary>
    /// Writes a non-public instance field through reflection. If no field has that name, GetField
    /// gives null and SetValue then throws.
    /// </summary>
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Builders only register here. Each one runs whenever LoadScene names its scene, after the
    /// engine's objects are cleared, so Restart and Menu rebuild a scene from nothing.
    /// </summary>
    public static void Open()
    {
        SceneManager.builders["Game Menu"] = () =>
        {
            var menu = Make("Menu").AddComponent<MainMenu>();
            buttons = new() { ["Play"] = menu.PlayGame, ["Quit"] = menu.QuitGame };
        };
        SceneManager.builders["Fly Away"] = () =>
        {
            // The fields below are set before any frame runs, so the manager's Awake and Start,
            // sent in the next Engine.Frame, already see them.
            var manager = Make("GameManager").AddComponent<GameManager>();
            var enemy = Make("Enemy", 0, 0, 4, 2);
            Engine.objects.Remove(enemy); // a prefab stays out of the scene
            // The detached enemy serves only as the template for Instantiate, which clones its
            // components with this speed.
            SetField(enemy.AddComponent<BaseEnemy>(), "speed", 20f);
            SetField(manager, "enemyPrefab", new[] { enemy });
            SetField(manager, "life", new[] { Make("Life", -90, 40), Make("Life", -85, 40), Make("Life", -80, 40) });
            manager.lives = 0;
            manager.GameOverText = Make("GameOverText");
            manager.GameOverText.SetActive(false);
            manager.scoreText = Make("Score", -60, 40).AddComponent<TextMeshProUGUI>();
            manager.scoreText.text = "Score: 0";
            Make("Player", 0, 0, 4, 2).AddComponent<PlayerController>();
            Make("Border", 0, 30, 1000, 2);
            Make("Border", 0, -30, 1000, 2);
            Make("Background", -75).AddComponent<Repeatbackground>();
            buttons = new() { ["Restart"] = manager.RestartOption, ["Menu"] = manager.MainMenu };
        };
        SceneManager.LoadScene("Game Menu");
    }

    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // "wait" runs one frame per 0.02 seconds, rounded to the nearest count: "wait 2.98" runs
        // 149 frames, and a zero or negative time runs none.
        if (words is ["mouse", var mouseX, var mouseY] && float.TryParse(mouseX, out var x) && float.TryParse(mouseY, out var y))
            Input.mousePosition = new(x, y, 0);
        else if (words is ["wait", var time] && float.TryParse(time, out var seconds))
            for (var frames = Math.Round(seconds * 50); frames > 0; frames--) Engine.Frame();
        else if (words is ["click", var name] && buttons.TryGetValue(name, out var button))
            button();
        else
            return "usage: mouse X Y | wait SECONDS | click BUTTON";
        // Each reply lists the active objects in creation order as name(x,y), with x and y rounded
        // to whole numbers and quoted text added for text objects, e.g. Score(-60,40) "Score: 0".
        // The third format section prints a value that rounds to zero as 0, never -0.
        return string.Join(" ", Engine.objects.Where(g => g.active).Select(g => $"{g.name}({g.transform.position.x:0;-0;0},"
            + $"{g.transform.position.y:0;-0;0})" + (g.GetComponent<TextMeshProUGUI>() is { } t ? $" \"{t.text}\"" : "")));
    }

    public static void Main()
    {
        // Commands are read until input ends or a handler calls Application.Quit, and each reply
        // is printed.
        Open();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Run(line));
    }
}
