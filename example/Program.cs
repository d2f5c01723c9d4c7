/*
 * Drives the game as a text console on standard input. It registers the scenes, loads the menu,
 * then reads one command per line until input ends or Engine.quit is set. Menu commands act on the
 * MenuScript of the object named Menu. Once that object is gone, as after a game scene loads, only
 * left, right and wait with a duration are accepted. After each command one 1/60 s frame is
 * stepped and a status line is printed: the menu state if the menu exists, otherwise the game
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Dictionary<string, float> holds = new Dictionary<string, float> { ["left"] = -1, ["right"] = 1, ["wait"] = 0 };
if (args.Length > 0 && int.TryParse(args[0], out int seed))
{
    // A whole-number first argument seeds Random, so runs with the same seed and input repeat.
    Random.InitState(seed);
}
Scenes.Register();
SceneManager.LoadScene("Menu");
Engine.Step(1 / 60f);
string line;
while (!Engine.quit && (line = System.Console.ReadLine()) != null)
{
    // The appended space guarantees two parts, so words[1] exists for one-word commands: "play"
    // gives "play" and an empty string.
    string[] words = (line.Trim() + " ").Split(' ', 2);
    MenuScript menu = GameObject.Find("Menu")?.GetComponent<MenuScript>();
    // With no menu the switch value is empty, so only the guarded hold case can match; with a menu
    // present, a hold command such as "left 2" falls to default.
    switch (menu == null ? "" : words[0])
    {
        case "options":
            menu.swapOptions();
            break;
        case "howto":
            menu.swapHowTo();
            break;
        case "toggle":
            Click(words[1].Trim());
            break;
        case "play":
            menu.LoadGame();
            break;
        case "playweb":
            menu.LoadGameWeb();
            break;
        case "quit":
            menu.QuitGame();
            break;
        case "" when holds.ContainsKey(words[0]) && float.TryParse(words[1], out float seconds):
            Hold(holds[words[0]], seconds);
            break;
        default:
            System.Console.WriteLine("unknown command: " + line);
            break;
    }
    Engine.Step(1 / 60f);
    // Looked up again because the command may have loaded another scene, and LoadScene clears the
    // old objects first.
    menu = GameObject.Find("Menu")?.GetComponent<MenuScript>();
    System.Console.WriteLine(menu == null ? Status() : Menu(menu));
}

static void Click(string name)
{
    Toggle toggle = GameObject.Find(name)?.GetComponent<Toggle>();
    if (toggle == null)
    {
        System.Console.WriteLine("no toggle " + name + " on screen");
        return;
    }
    toggle.isOn = !toggle.isOn;
}

static void Hold(float axis, float seconds)
{
    Input.axes["Horizontal"] = axis;
    // Runs seconds*60 frames rounded up: 0.5 gives 30 frames, 0.51 gives 31; the axis is set back
    // to 0 afterwards.
    for (int frame = 0; frame < seconds * 60; frame++)
    {
        Engine.Step(1 / 60f);
    }
    Input.axes["Horizontal"] = 0;
}

static string Menu(MenuScript menu)
{
    // Toggle i of Scenes.toggles is read from child i of the settings object, the order in which
    // Scenes.Menu creates them.
    IEnumerable<string> on = Scenes.toggles.Where((name, i) => menu.settings.transform.GetChild(i).GetComponent<Toggle>().isOn);
    return $"menu: settings {(menu.settings.activeSelf ? "open" : "closed")}, howto {(menu.howTo.activeSelf ? "open" : "closed")}, on: {string.Join(" ", on)}";
}

static string Status()
{
    Text multiplier = GameObject.Find("Multiplier")?.GetComponent<Text>();
    return $"health {GameObject.Find("HealthBar").GetComponent<Scrollbar>().size:F2}{(multiplier == null ? "" : " " + multiplier.text)} score {GameManager.score}"
        + $" items [{string.Join(" ", GameObject.FindGameObjectsWithTag("Item").Select(i => (Vector2)i.transform.position))}] player x {GameObject.Find("Player").transform.position.x:F2}"
        + $" inverted {Movement.inverted} hasObj {Movement.hasObj} timers {string.Join("/", Movement.cooldowns.Select(t => t.ToString("F1")))}";
}
