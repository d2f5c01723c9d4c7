/*
 * Tests the game scripts by building scenes and stepping the engine at 60 frames per second, then
 * checking object state, static fields and console output. Load re-registers the scene builders,
 * seeds Random with 1 so random choices repeat, loads a scene and runs one frame. Game then
 * switches the manager off and removes the first item, so each test places its own items with
 * Spawn. Scripts keep static state such as score, health, timers and flags, which the tests set
 * directly to reach a case.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The template item taken from GameManager by Game and copied by Spawn.
    /// </summary>
    static GameObject prefab;

    static void Load(string scene)
    {
        Scenes.Register();
        Random.InitState(1);
        SceneManager.LoadScene(scene);
        Run(0);
    }

    static void Run(float seconds)
    {
        // The bound is inclusive, so this runs floor(seconds*60)+1 frames: Run(0) steps one frame
        // and Run(0.5) steps 31.
        for (int frame = 0; frame <= seconds * 60; frame++)
        {
            Engine.Step(1 / 60f);
        }
    }

    static void Game()
    {
        Load("MainGame");
        prefab = Find<GameManager>("GameManager").item;
        GameObject.Find("GameManager").SetActive(false);
        Object.Destroy(GameObject.FindGameObjectWithTag("Item"));
    }

    static Item Spawn(int type, float x, float y)
    {
        Item item = Object.Instantiate(prefab, new Vector2(0, 3), Quaternion.identity).GetComponent<Item>();
        // One frame runs before the type is set, so any type the item took is overwritten unless
        // type is negative. After that the velocity is cleared and the item is placed.
        Run(0);
        item.type = type < 0 ? item.type : type;
        item.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        item.transform.position = new Vector2(x, y);
        return item;
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        Load("Menu");
        MenuScript menu = Find<MenuScript>("Menu");
        foreach (bool open in new[] { true, false })
        {
            menu.swapOptions();
            menu.swapHowTo();
            Assert.Equal(open, GameObject.Find("Settings") != null);
            Assert.Equal(open, GameObject.Find("HowTo") != null);
        }
    }

    /// <summary>
    /// Clicks run in order, and "on" lists the toggles left on in Scenes.toggles order. Only the
    /// last gender clicked stays on. Clicking a level 2 toggle also turns on level 1 of its group
    /// and turns off the other group: Expand2 then Reduce2 leaves Reduce1 Reduce2. Turning Reduce1
    /// off also clears Reduce2.
    /// </summary>
    [Theory]
    [InlineData("Gender1 Gender2", "Gender2")]
    [InlineData("Gender3 Gender2", "Gender2")]
    [InlineData("Gender1 Gender3", "Gender3")]
    [InlineData("Gender2 Gender3", "Gender3")]
    [InlineData("Gender2 Gender1", "Gender1")]
    [InlineData("Gender3 Gender1", "Gender1")]
    [InlineData("Expand2 Reduce2", "Reduce1 Reduce2")]
    [InlineData("Reduce2 Expand2", "Expand1 Expand2")]
    [InlineData("Expand2 Reduce1", "Reduce1 Expand1")]
    [InlineData("Reduce2 Expand1", "Reduce1 Expand1")]
    [InlineData("Reduce2 Reduce1", "")]
    public void TogglesKeepTheirGroupsConsistent(string clicks, string on)
    {
        Load("Menu");
        // Settings is opened first so that Find can reach the toggles.
        Find<MenuScript>("Menu").swapOptions();
        foreach (string name in clicks.Split(' '))
        {
            Toggle toggle = Find<Toggle>(name);
            toggle.isOn = !toggle.isOn;
        }
        Assert.Equal(on, string.Join(" ", System.Array.FindAll(Scenes.toggles, n => Find<Toggle>(n).isOn)));
    }

    [Fact]
    public void PlayWebPlayAndQuit()
    {
        Load("Menu");
        MenuScript menu = Find<MenuScript>("Menu");
        string loaded = "";
        // The builders are replaced to record loads; the Register call in Load restores them for
        // later tests.
        SceneManager.builders["MainGame"] = () => loaded += "MainGame,";
        SceneManager.builders["MainGame 1"] = () => loaded += "MainGame 1";
        menu.LoadGame();
        menu.LoadGameWeb();
        menu.QuitGame();
        Assert.Equal("MainGame,MainGame 1", loaded);
        Assert.True(Engine.quit);
        // Engine.quit is static, so it is reset here to let later tests start with it false.
        Engine.quit = false;
    }

    /// <summary>
    /// The rows give the item cap by health: 1 at 54, 2 at 55 and 65, 3 at 66 and 75, 4 at 76 and
    /// 85, and 5 at 86. Below the cap exactly one item spawns in 2 s.
    /// </summary>
    [Theory]
    [InlineData(86, 4, 1)]
    [InlineData(86, 5, 0)]
    [InlineData(85, 4, 0)]
    [InlineData(76, 3, 1)]
    [InlineData(75, 3, 0)]
    [InlineData(66, 2, 1)]
    [InlineData(65, 2, 0)]
    [InlineData(55, 1, 1)]
    [InlineData(54, 1, 0)]
    [InlineData(54, 0, 1)]
    public void ItemsSpawnAtTheSpawnPointUpToTheCapOfTheHealth(float health, int items, int spawned)
    {
        Load("MainGame");
        GameObject first = GameObject.FindGameObjectWithTag("Item");
        Assert.InRange(Vector2.Distance(first.transform.position, GameObject.Find("SpawnPoint").transform.position), 0, 0.1f);
        Object.Destroy(first);
        Find<GameManager>("GameManager").item.GetComponent<Rigidbody2D>().isKinematic = true;
        Health.health = health;
        GameManager.items = items;
        Run(2);
        Assert.Equal(spawned, GameObject.FindGameObjectsWithTag("Item").Length);
    }

    [Fact]
    public void PlayerMovesWithTheInputReversedWhileHypnotised()
    {
        Game();
        Transform player = GameObject.Find("Player").transform;
        // The player moves at 10 units a second. 30 frames (0.5 s) take x from -6 to -1. With
        // inversion, 15 frames (0.25 s) bring it back to -3.5. The 19 further frames outlast the
        // 0.5 s timer, which clears the flag and the Hypno parameter.
        Input.axes["Horizontal"] = 1;
        Run(0.49f);
        Assert.Equal(-1, player.position.x, 2);
        Movement.inverted = true;
        Movement.cooldowns[0] = 0.5f;
        player.GetComponent<Animator>().SetBool("Hypno", true);
        Run(0.24f);
        Assert.Equal(-3.5, player.position.x, 2);
        Run(0.3f);
        Input.axes["Horizontal"] = 0;
        Assert.False(Movement.inverted);
        Assert.False(player.GetComponent<Animator>().GetBool("Hypno"));
    }

    [Theory]
    [InlineData(true, "Grow")]
    [InlineData(false, "Shrink")]
    public void SizeTimerRunsOutIntoTheReverseTrigger(bool reduced, string trigger)
    {
        Game();
        Find<Movement>("Player").showReduce(reduced);
        // A 0.1 s timer, run for 13 frames, expires and sets the trigger opposite to the current
        // size change.
        Movement.cooldowns[1] = 0.1f;
        Run(0.2f);
        Assert.True(Find<Animator>("Player").GetBool(trigger));
    }

    /// <summary>
    /// Each row places a type 6 item moving at (vx, vy). After 7 frames its speed must lie in
    /// [least, most], and its direction must have turned, meaning the dot product with the starting
    /// velocity is negative. Rows cover the player, both walls and the left edge, the last with the
    /// item's collider as a trigger.
    /// </summary>
    [Theory]
    [InlineData(-6, -2.9f, 0, -3, false, 7, 10)]
    [InlineData(6, -2.4f, 3, 0, false, 1, 2.5f)]
    [InlineData(8.3f, -2.4f, 3, 0, false, 3, 4.5f)]
    [InlineData(-8.4f, 0, -3, 0, false, 3, 3.3f)]
    [InlineData(-8.4f, 0, -3, 0, true, 3, 3.3f)]
    public void ItemsBounceOffThePlayerTheWallsAndTheEdges(float x, float y, float vx, float vy, bool trigger, float least, float most)
    {
        Game();
        GameObject.Find("Helper").SetActive(false);
        Rigidbody2D body = Spawn(6, x, y).GetComponent<Rigidbody2D>();
        body.GetComponent<Collider2D>().isTrigger = trigger;
        body.velocity = new Vector2(vx, vy);
        Run(0.1f);
        Assert.InRange(body.velocity.magnitude, least, most);
        Assert.True(body.velocity.x * vx + body.velocity.y * vy < 0);
    }

    /// <summary>
    /// Health ends at 51 without hasObj and 52 with it. The item rests on GoalPoint and is counted
    /// and removed only after about two seconds: 1.5 s in the score is still 0, and 0.6 s later it
    /// is 1.
    /// </summary>
    [Theory]
    [InlineData(false, 51)]
    [InlineData(true, 52)]
    public void ItemInTheGoalRaisesHealthAndCountsAfterTwoSeconds(bool hasObj, float health)
    {
        // Console output is captured so the goal sound's log line can be checked.
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        Game();
        Movement.hasObj = hasObj;
        Item item = Spawn(6, 7.7f, -3.3f);
        Run(1.5f);
        Assert.Equal(health, Health.health);
        Assert.Contains("sound: goal", output.ToString());
        Assert.Equal(GameObject.Find("GoalPoint").transform.position, item.transform.position);
        Assert.Equal(0, GameManager.score);
        Run(0.6f);
        Assert.Equal(1, GameManager.score);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
    }

    [Fact]
    public void MultiplierShowsUpToFourAndLapsesFiveSecondsAfterTheLastGoal()
    {
        Game();
        // Five goals land 0.1 s apart, and the shown multiplier stops at x4. It is still 4 after
        // another 4.6 s, and its text object is gone 0.5 s after that.
        for (int goal = 0; goal < 5; goal++)
        {
            Spawn(6, 7.7f, -3.3f);
            Run(0.1f);
        }
        Assert.Equal("x4", Find<Text>("Multiplier").text);
        Run(4.6f);
        Assert.Equal(4, Goal.multiplier);
        Run(0.5f);
        Assert.Null(GameObject.Find("Multiplier"));
    }

    /// <summary>
    /// A type 6 item on the ground costs 1 health, or 2 with hasObj, and resets the multiplier from
    /// the earlier goal to 0. A type 0 item costs nothing and leaves the multiplier at 1. Items
    /// remain after 0.3 s and are all gone 2 s later.
    /// </summary>
    [Theory]
    [InlineData(6, false, 49, 0)]
    [InlineData(6, true, 48, 0)]
    [InlineData(0, false, 51, 1)]
    public void GroundCostsHealthForPlainItemsAndRemovesAll(int type, bool hasObj, float health, int multiplier)
    {
        Game();
        Movement.hasObj = hasObj;
        Spawn(6, 7.7f, -3.3f);
        Spawn(type, -2, -3.9f);
        Run(0.3f);
        Assert.Equal(health, Health.health);
        Assert.Equal(multiplier, Goal.multiplier);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Item"));
        Run(2);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Item"));
    }

    /// <summary>
    /// Each row gives, per type: the glow's red byte, the cooldown index and its seconds, and the
    /// object and animator parameter set on scoring. Type 4 shows no glow and hides its sprite;
    /// type 1 sets hasObj and type 2 sets inverted.
    /// </summary>
    [Theory]
    [InlineData(0, 206, 1, 15, "Player", "Grow")]
    [InlineData(1, 186, 1, 0, "Bottom", "Grow")]
    [InlineData(2, 253, 0, 15, "Player", "Hypno")]
    [InlineData(3, 248, 1, 15, "Player", "Shrink")]
    [InlineData(4, 0, 2, 20, "Bottom", "In")]
    public void SpecialItemsLookTheirPartAndFireTheirEffect(int type, byte red, int timer, float seconds, string animated, string parameter)
    {
        Game();
        Item item = Spawn(-1, 0, 3);
        // Respawns until the random type matches; with the seed set by Load the sequence repeats.
        while (item.type != type)
        {
            item = Spawn(-1, 0, 3);
        }
        SpriteRenderer glow = item.transform.GetChild(0).GetComponent<SpriteRenderer>();
        Assert.Equal(item.images[type], item.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(type != 4, glow.enabled);
        Assert.Equal(red / 255f, glow.color.r);
        // The item is moved into the goal's trigger box, then one frame applies its effect.
        item.transform.position = new Vector2(7.7f, -3.3f);
        Run(0);
        Assert.Equal(seconds, Movement.cooldowns[timer], 1);
        Assert.True(Find<Animator>(animated).GetBool(parameter));
        Assert.Equal(type == 1, Movement.hasObj);
        Assert.Equal(type == 2, Movement.inverted);
        Assert.Equal(type != 4, item.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void HelperHoldsTheItemAboveItAndPullsItIntoTheGoal()
    {
        Game();
        Helper helper = Find<Helper>("Helper");
        // Two items are spawned before the one at (8.6, 0), which the helper should hold after 0.5
        // s and pull into the goal within another second.
        Spawn(6, 6, -1);
        Spawn(6, 9.5f, -4);
        Item item = Spawn(6, 8.6f, 0);
        Run(0.5f);
        Assert.True(helper.holding);
        Assert.Equal(Helper.holdPos, item.transform.position);
        Run(1);
        Assert.True(item.inGoal);
        Assert.False(helper.holding);
    }

    [Fact]
    public void HealthBarShowsHealthOverAHundred()
    {
        Game();
        // A health of 73 shows as a bar size of 0.73.
        Health.health = 73;
        Run(0);
        Assert.Equal(0.73f, Find<Scrollbar>("HealthBar").size);
    }

    [Fact]
    public void EyesLookTowardAnItem()
    {
        Game();
        // A kinematic item at (0, 2) is the target; one frame later the eye sits at a fixed local
        // offset toward it.
        Spawn(6, 0, 2).GetComponent<Rigidbody2D>().isKinematic = true;
        Run(0);
        Assert.Equal(new Vector3(0.06f, 0.14f, 0), GameObject.Find("Eye").transform.localPosition);
    }
}
