/*
 * Builds each scene's objects in code and registers the builders under scene names for
 * SceneManager.LoadScene, with both game scene names building the same level. The menu gets a
 * settings panel of toggles and a how-to panel, both hidden. The game gets the player, ground,
 * goal, walls, helper, managers and a template item, placed in world units and wired to the
 * scripts that reference one another. Objects receive the names and tags that the scripts and
 * tests look them up by.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Order matters: the menu creates its toggles in this order, and Program.Menu and the tests
    /// read them by the same index.
    /// </summary>
    public static readonly string[] toggles = { "Gender1", "Gender2", "Gender3", "Reduce1", "Reduce2", "Expand1", "Expand2" };

    public static void Register()
    {
        SceneManager.builders["Menu"] = Menu;
        SceneManager.builders["MainGame"] = Game;
        SceneManager.builders["MainGame 1"] = Game;
    }

    static void Menu()
    {
        MenuScript menu = new GameObject("Menu").AddComponent<MenuScript>();
        menu.settings = new GameObject("Settings");
        foreach (string name in toggles)
        {
            Toggle toggle = Child(name, menu.settings, 0, 0).AddComponent<Toggle>();
            // The callback fires only when isOn actually changes, and it hands the toggle itself
            // to the menu.
            toggle.onValueChanged = on => menu.Toggle(toggle);
        }
        menu.howTo = new GameObject("HowTo");
        // Both panels start inactive, so GameObject.Find cannot see them until the menu swaps them
        // on.
        menu.settings.SetActive(false);
        menu.howTo.SetActive(false);
    }

    static void Game()
    {
        GameObject camera = Thing("Main Camera", 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject edges = Thing("Edges", 0, 0);
        edges.AddComponent<EdgeCollider2D>();
        edges.AddComponent<Bouncing>();
        Thing("SpawnPoint", -8, -3);
        GameObject player = Thing("Player", -6, -3.6f);
        player.tag = "Player";
        player.AddComponent<Movement>();
        player.AddComponent<Animator>();
        Box(player, 2, 0.5f);
        Child("Eye", player, 0, 0).AddComponent<EyeFollow>().player = player;
        Thing("Bottom", 0, -4.7f).AddComponent<Animator>();
        Box(Thing("Ground", 0, -4.7f), 17.8f, 0.6f).gameObject.AddComponent<Ground>();
        GameObject goal = Thing("Goal", 7.7f, -3.7f);
        // The trigger box is 2.2 wide and centred at x 7.7, so it spans 6.6 to 8.8, between the
        // walls at 6.5 and 8.8.
        Box(goal, 2.2f, 1.4f).isTrigger = true;
        goal.AddComponent<Goal>().multiplierText = Thing("Multiplier", 0, 4).AddComponent<Text>();
        Child("GoalPoint", goal, 0, -0.3f);
        Box(Thing("Wall", 6.5f, -3.5f), 0.2f, 1.8f);
        Box(Thing("Wall2", 8.8f, -3.5f), 0.2f, 1.8f);
        GameObject helper = Thing("Helper", 7.7f, -3.7f);
        // The helper is turned 180 degrees about z. Its arm box is 1 high with offset -0.5, so it
        // spans local y from -1 to 0 and reaches the hold point at local (0, -1).
        helper.transform.rotation = Quaternion.Euler(0, 0, 180);
        BoxCollider2D arm = Box(helper, 0.4f, 1);
        arm.offset = new Vector2(0, -0.5f);
        arm.isTrigger = true;
        helper.AddComponent<Helper>().holdPoint = Child("HoldPoint", helper, 0, -1).transform;
        Thing("SoundManager", 0, 0).AddComponent<SoundManager>().sounds = new[] { Clip("music"), Clip("goal"), Clip("bounce") };
        Thing("Health", 0, 0).AddComponent<Health>().healthbar = Thing("HealthBar", 0, 4.5f).AddComponent<Scrollbar>();
        Thing("GameManager", 0, 0).AddComponent<GameManager>().item = Item();
    }

    static GameObject Item()
    {
        GameObject item = Thing("Item", 0, 0);
        // The template is taken out of Engine.roots and kept only as GameManager.item; the tests
        // make copies of it with Object.Instantiate.
        Engine.roots.Remove(item.transform);
        item.tag = "Item";
        item.layer = 3;
        item.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        item.AddComponent<Rigidbody2D>();
        item.AddComponent<SpriteRenderer>();
        // Nine sprites, item0 to item8; the tests expect the sprite shown to be images[type].
        item.AddComponent<Item>().images = Enumerable.Range(0, 9).Select(i => new Sprite { name = "item" + i }).ToArray();
        Child("Glow", item, 0, 0).AddComponent<SpriteRenderer>();
        return item;
    }

    static GameObject Thing(string name, float x, float y)
    {
        GameObject thing = new GameObject(name);
        thing.transform.position = new Vector2(x, y);
        return thing;
    }

    static GameObject Child(string name, GameObject parent, float x, float y)
    {
        GameObject child = Thing(name, 0, 0);
        // The child is parented before localPosition is set, so x and y are offsets from the
        // parent.
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector2(x, y);
        return child;
    }

    static BoxCollider2D Box(GameObject thing, float width, float height)
    {
        BoxCollider2D box = thing.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
