// Does the engine's part: builds the scene that the three scripts expect, starts them, runs their
// frames and turns typed commands into clicks and key presses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Scene
{
    /// <summary>
    /// Each Frame moves simulated time forward by 1/FramesPerSecond seconds. So "wait 10" runs 100
    /// frames of 0.1 s, plus the one frame that every command runs.
    /// </summary>
    public const int FramesPerSecond = 10;
    public const string Usage = "Commands: dungeon, shop, fight, exit, buy level, buy odds, buy time, 0 (reset), wait N (seconds), quit";

    public readonly TimeHeroHandler hero;
    public readonly DungeonHandler dungeon;
    public readonly ShopHandler shop;
    private readonly Text[] hud;
    private readonly List<(GameObject canvas, Text[] texts)> canvases = new List<(GameObject, Text[])>();
    /// <summary>
    /// A command can appear more than once, as "exit" does. Run takes the first entry that is
    /// clickable, so which exit is meant depends on the active canvas.
    /// </summary>
    private readonly List<(string command, GameObject button, GameObject canvas, Action click)> buttons =
        new List<(string, GameObject, GameObject, Action)>();

    /// <summary>
    /// Each component gets its own GameObject with the given name. AudioSource prints that name
    /// when it plays.
    /// </summary>
    private static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    private GameObject Canvas(string name, params Text[] texts)
    {
        var canvas = new GameObject(name);
        canvas.SetActive(false);
        canvases.Add((canvas, texts));
        return canvas;
    }

    /// <summary>
    /// A null canvas means the button is clickable whenever its own object is active and it is
    /// interactable.
    /// </summary>
    private GameObject AddButton(string command, GameObject canvas, Action click)
    {
        var button = Add<Button>(command).gameObject;
        buttons.Add((command, button, canvas, click));
        return button;
    }

    public Scene()
    {
        hero = Add<TimeHeroHandler>("TimeHeroHandler");
        dungeon = Add<DungeonHandler>("DungeonHandler");
        shop = Add<ShopHandler>("ShopHandler");
        hud = new[] { hero.seconds_text = Add<Text>("seconds"), hero.level_text = Add<Text>("level"),
            hero.maxLevel_text = Add<Text>("max level"), hero.gold_text = Add<Text>("gold") };
        hero.dungeonHandler = shop.dungeonHandler = dungeon;
        dungeon.timeHeroHandler = shop.timeHeroHandler = hero;
        hero.clickSound = Add<AudioSource>("click");
        hero.exitSound = Add<AudioSource>("exit");
        hero.fightSound = Add<AudioSource>("fight");
        hero.buySound = Add<AudioSource>("buy");

        dungeon.dungeonSuccess_text = Add<Text>("success");
        dungeon.monsterName_text = Add<Text>("monster");
        // The dungeon and the shop hold the same canvas objects. When one handler calls SetActive
        // on a canvas, the other sees the change.
        dungeon.dungeonCanvas = shop.dungeonCanvas = Canvas("Dungeon", dungeon.dungeonSuccess_text, dungeon.monsterName_text);
        dungeon.shopCanvas = shop.shopCanvas = Canvas("Shop");
        hero.gameoverCanvas = Canvas("GAME OVER");
        hero.winCanvas = Canvas("YOU WIN");

        // Both handlers hold this one button object under different field names. Clicking it
        // always calls dungeon.EnterDungeon.
        dungeon.enterDungeonBtn = shop.dungeonBtn = AddButton("dungeon", null, dungeon.EnterDungeon);
        dungeon.shopBtn = shop.shopBtn = AddButton("shop", null, shop.EnterShop);
        dungeon.fightBtn = AddButton("fight", dungeon.dungeonCanvas, dungeon.Fight);
        AddButton("exit", dungeon.dungeonCanvas, dungeon.Exit);
        shop.buyMoreLevelBtn = AddButton("buy level", shop.shopCanvas, shop.BuyMoreLevel);
        // The "exit" button for the dungeon canvas. A second "exit" is added for the shop, so the
        // two share a command and the active canvas decides which one is clicked.
        shop.buyProbSuccessBtn = AddButton("buy odds", shop.shopCanvas, shop.BuyProbabilityOfSuccess);
        shop.lessTimeLevelUpBtn = AddButton("buy time", shop.shopCanvas, shop.BuyLessTimeLevelUp);
        AddButton("exit", shop.shopCanvas, shop.Exit);

        // The values that the scene's inspector holds.
        dungeon.monster_name = new[] { "Goblin", "Skeleton", "Orc", "Troll" };
        dungeon.EasyDificult = 20;
        dungeon.MediumDificult = 40;
        dungeon.HardDificult = 60;
        shop.moreLevelCost = 10;
        shop.probSuccessCost = 5;
        shop.lessTimeLevelUpCost = 20;
        shop.maxLevelUpgrade = 10;
        shop.chanceToKillUpgrade = 10;
        shop.timeToLevelUpUpgrade = 5;
    }

    private IEnumerable<MonoBehaviour> Handlers => new MonoBehaviour[] { hero, dungeon, shop };

    /// <summary>
    /// Looks up only non-public instance methods. If Start or Update is public or missing,
    /// GetMethod returns null and Invoke throws NullReferenceException.
    /// </summary>
    private static void Call(object handler, string method) =>
        handler.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, null);

    // Every Start runs before the first frame's Updates, as in the engine.
    public void Start()
    {
        foreach (var handler in Handlers) Call(handler, "Start");
        Frame();
    }

    public void Frame(KeyCode key = KeyCode.None)
    {
        Time.deltaTime = 1f / FramesPerSecond;
        Input.keyDown = key;
        foreach (var handler in Handlers) Call(handler, "Update");
        // The key counts as down for this one frame. Clearing it keeps later frames, such as those
        // of a wait, from seeing it again.
        Input.keyDown = KeyCode.None;
    }

    // As in the engine: the button's object and its canvas are active, and it is interactable.
    private static bool Clickable((string command, GameObject button, GameObject canvas, Action click) entry) =>
        entry.button.activeSelf && (entry.canvas == null || entry.canvas.activeSelf) && entry.button.GetComponent<Button>().interactable;

    // Carries out one typed command, runs one frame and prints the screen; false on quit.
    public bool Run(string line)
    {
        // Collapses runs of spaces, so "  buy   level " matches "buy level". A blank line becomes
        // an empty command and falls through to printing Usage.
        var command = string.Join(" ", line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        var words = command.Split(' ');
        var key = KeyCode.None;
        if (command == "quit") return false;
        // The key is only recorded here; it goes down in the Frame at the end of Run. A zero or
        // negative wait runs no extra frames.
        if (command == "0") key = KeyCode.Alpha0;
        else if (words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out var seconds))
            for (var i = 0; i < seconds * FramesPerSecond; i++) Frame();
        else if (buttons.Any(entry => entry.command == command))
        {
            // When no entry is clickable, FirstOrDefault returns a default tuple whose click is
            // null. The next line uses that null to print "can't be clicked".
            var target = buttons.FirstOrDefault(entry => entry.command == command && Clickable(entry));
            if (target.click != null) target.click();
            else Console.WriteLine($"'{command}' can't be clicked now.");
        }
        else Console.WriteLine(Usage);
        // Every command except quit ends with one more frame, even an unknown or unclickable one.
        // So "wait 10" runs 101 frames in all.
        Frame(key);
        Console.WriteLine(Screen());
        return true;
    }

    public string Screen()
    {
        var lines = new List<string> { string.Join(" | ", hud.Select(text => text.text)) };
        // Newlines inside a text become " | ", so each active canvas stays on one line. TrimEnd
        // drops the space left by a canvas with no texts, such as Shop.
        foreach (var (canvas, texts) in canvases.Where(entry => entry.canvas.activeSelf))
            lines.Add(($"[{canvas.name}] " + string.Join(" | ", texts.Select(text => text.text.Replace("\n", " | ")))).TrimEnd());
        lines.Add("Buttons: " + string.Join(", ", buttons.Where(Clickable).Select(entry => entry.command)));
        return string.Join(Environment.NewLine, lines);
    }
}
