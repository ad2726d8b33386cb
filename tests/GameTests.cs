/*
 * Plays the game through Scene the way a player would, typing commands with Run. Each test then
 * checks the handlers' public fields, which buttons are interactable and the text that Screen
 * returns. Start builds and starts a new scene and deletes the prefs file first, so values saved
 * earlier don't carry over. NextStartLoadsSavedProgress keeps the file for its second scene so it
 * can read back what the first one saved.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so one collection: the tests share the prefs file, the time and the input.
public class GameTests
{
    private static Scene Start(bool fresh = true)
    {
        // File.Delete does nothing when the file is missing, so the first test ever run needs no
        // setup.
        if (fresh) File.Delete("playerprefs.txt");
        var scene = new Scene();
        scene.Start();
        return scene;
    }

    private static (int, int, int, float, float) Values(Scene s) =>
        (s.hero.level, s.hero.maxLevel, s.hero.gold, s.dungeon.chanceToKill, s.hero.timeToLevelUp);

    private static bool Interactable(GameObject button) => button.GetComponent<Button>().interactable;

    [Fact]
    public void FreshStartLoadsDefaultsAndShowsThem()
    {
        var s = Start();
        Assert.Equal((1, 10, 0, 100f, 10f), Values(s));
        Assert.StartsWith("You will level up in: 10 | Level: 1 | Max Level: 10 | Gold: 0", s.Screen());
    }

    [Fact]
    public void TimerRaisesLevelUntilMaxLevel()
    {
        var s = Start();
        // "wait 10" runs 101 frames of 0.1 s. With the default timeToLevelUp of 10 seconds,
        // exactly one level is expected.
        s.Run("wait 10");
        Assert.Equal(2, s.hero.level);
        s.hero.level = 10;
        // At the default maxLevel of 10, the timer is expected to leave the level there.
        s.Run("wait 11");
        Assert.Equal(10, s.hero.level);
    }

    [Fact]
    public void NextStartLoadsSavedProgress()
    {
        var s = Start();
        s.hero.gold = 25;
        s.hero.maxLevel = 20;
        s.dungeon.chanceToKill = 110;
        s.Run("shop");
        s.Run("buy time");
        // Buying time costs 20: gold goes 25 → 5 and timeToLevelUp goes 10 → 5. The hand-set
        // maxLevel and chanceToKill must also reach the file and be read back by the new scene.
        Assert.Equal((1, 20, 5, 110f, 5f), Values(Start(fresh: false)));
    }

    [Fact]
    public void EnteringDungeonOpensItAndShowsOdds()
    {
        var s = Start();
        s.Run("shop");
        s.Run("dungeon");
        Assert.True(s.dungeon.dungeonCanvas.activeSelf);
        Assert.False(s.shop.shopCanvas.activeSelf);
        Assert.False(Interactable(s.dungeon.enterDungeonBtn));
        Assert.Contains("Probability of success: 80% | Every success = 1 Gold | Monster: 0 of 15", s.Screen());
    }

    [Theory]
    [InlineData(10, 1)]
    [InlineData(20, 2)]
    [InlineData(40, 3)]
    public void SureFightPaysGoldByTier(int maxLevel, int gold)
    {
        var s = Start();
        s.hero.maxLevel = maxLevel;
        // A chance of 200 is meant to make every fight a win. Gold per win is then expected to
        // rise with maxLevel: 10 → 1, 20 → 2, 40 → 3.
        s.dungeon.chanceToKill = 200;
        s.Run("dungeon");
        s.Run("fight");
        Assert.Equal(gold, s.hero.gold);
    }

    [Fact]
    public void HopelessFightLosesALevelAndLastMonsterEndsTheDungeon()
    {
        var s = Start();
        s.hero.level = 5;
        s.dungeon.chanceToKill = 0;
        s.Run("dungeon");
        s.Run("fight");
        Assert.Equal((4, 0), (s.hero.level, s.hero.gold));
        // The first fight plus 14 more makes 15, matching "Monster: 0 of 15". After the last one
        // the fight button is expected hidden.
        for (var i = 1; i < 15; i++) s.Run("fight");
        Assert.False(s.dungeon.fightBtn.activeSelf);
        Assert.Contains("Reached the final step of the dungeon!", s.Screen());
    }

    [Fact]
    public void LeavingDungeonAndEnteringAndLeavingShop()
    {
        var s = Start();
        s.Run("dungeon");
        s.Run("exit");
        Assert.False(s.dungeon.dungeonCanvas.activeSelf);
        Assert.True(Interactable(s.dungeon.enterDungeonBtn));
        s.Run("dungeon");
        s.Run("shop");
        Assert.True(s.shop.shopCanvas.activeSelf);
        Assert.False(s.dungeon.dungeonCanvas.activeSelf);
        Assert.False(Interactable(s.shop.shopBtn));
        Assert.True(Interactable(s.shop.dungeonBtn));
        s.Run("exit");
        Assert.False(s.shop.shopCanvas.activeSelf);
        Assert.True(Interactable(s.shop.shopBtn));
    }

    [Fact]
    public void GameOverWhenLevelFallsBelowOne()
    {
        var s = Start();
        s.dungeon.chanceToKill = 0;
        s.Run("dungeon");
        Assert.False(s.hero.gameoverCanvas.activeSelf);
        s.Run("fight");
        Assert.True(s.hero.gameoverCanvas.activeSelf);
    }

    [Fact]
    public void BuysPayGoldAndTurnTheirButtonsOff()
    {
        var s = Start();
        s.Run("shop");
        // With no gold, none of the three buys should change anything.
        foreach (var buy in new[] { "buy level", "buy odds", "buy time" }) s.Run(buy);
        Assert.Equal((1, 10, 0, 100f, 10f), Values(s));

        s.hero.gold = 100;
        s.Run("buy odds");
        Assert.True(Interactable(s.shop.buyProbSuccessBtn));
        s.Run("buy odds");
        Assert.False(Interactable(s.shop.buyProbSuccessBtn));
        s.Run("buy time");
        Assert.False(Interactable(s.shop.lessTimeLevelUpBtn));
        for (var i = 0; i < 4; i++) s.Run("buy level");
        Assert.False(Interactable(s.shop.buyMoreLevelBtn));
        // With 100 gold: two odds buys cost 10 (chance 100 → 120), one time buy costs 20 (time 10
        // → 5) and four level buys cost 40 (max 10 → 50). That leaves 30 gold, and after these the
        // buy buttons are expected off.
        Assert.Equal((1, 50, 30, 120f, 5f), Values(s));
    }

    [Fact]
    public void WinsAtLevelFifty()
    {
        var s = Start();
        s.hero.maxLevel = 50;
        s.hero.level = 49;
        Assert.False(s.hero.winCanvas.activeSelf);
        s.Run("wait 10");
        Assert.True(s.hero.winCanvas.activeSelf);
    }

    [Fact]
    public void ResetKeyRestoresStartValuesAndClosesCanvases()
    {
        var s = Start();
        s.hero.gold = 30;
        s.hero.level = 20;
        s.hero.maxLevel = 30;
        s.dungeon.chanceToKill = 150;
        s.hero.timeToLevelUp = 5;
        // The game-over and win canvases are opened by hand, so the "0" key has all three canvases
        // to close.
        s.hero.GameOver();
        s.hero.winCanvas.SetActive(true);
        s.Run("dungeon");
        s.Run("0");
        Assert.Equal((1, 10, 0, 100f, 10f), Values(s));
        Assert.False(s.dungeon.dungeonCanvas.activeSelf || s.hero.gameoverCanvas.activeSelf || s.hero.winCanvas.activeSelf);
    }
}
