/*
 * Checks the rules beneath the jobs with the same Start and Run driver from Game. One test walks
 * every level named in the LevelDataFile enum and compares the built scene with its XML data; the
 * rest start a single level or the menu, script clicks and presses, and check refusals, star
 * thresholds, palette scaling, portal pairing and exits, the turn pickup, the end of the level
 * sequence, the menu's later-visit state and the move text cap.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

// The rules and branches the jobs rest on.
public class Rules
{
    [Fact]
    public void EveryLevelFileBuildsItsLevelAndPlacesThePlayerOnItsStart()
    {
        // Each enum name serves as both the scene name and the resource path LevelData/<name>, so
        // a level has to exist under both.
        foreach (string level in Enum.GetNames(typeof(TileManager_TileGeneration.LevelDataFile)))
        {
            Start(level);
            Run("wait 0.05");
            XmlDocument file = new XmlDocument();
            file.LoadXml(Resources.Load<TextAsset>("LevelData/" + level).text);
            int rows = int.Parse(file.DocumentElement["numRows"].InnerText), cols = int.Parse(file.DocumentElement["numCols"].InnerText);
            // The tile count must equal numRows times numCols; a 4 by 4 file needs 16 children
            // under TileManager.
            Assert.Equal(rows * cols, Find("TileManager").transform.childCount);
            Assert.Equal(file.DocumentElement["player"].InnerText, Player.currentTile.name);
            Assert.Equal((Vector2)Player.currentTile.transform.position, (Vector2)Find("Player").transform.position);
            // No trace line may start with "Exception" while any level is loaded.
            Assert.DoesNotContain(EngineLoop.Trace, line => line.StartsWith("Exception"));
        }
    }

    [Fact]
    public void DiagonalOrFencedClicksAreRefusedAndHighlightsStopAtFences()
    {
        Start("red_1");
        Run("wait 0.1");
        // From 00, 20 is lit along the column, but 02 and 03 stay dark because the row is fenced
        // at 01.
        Assert.True(Lit(Find("20")));
        Assert.False(Lit(Find("02")));
        Assert.False(Lit(Find("03")));
        // Locked portals stay clickable: 11 lies diagonally, 02 behind the fence at 01.
        Run("click 11", "wait 0.5", "click 02", "wait 0.5");
        // A refused click still plays the select sound but leaves the counter at 0 and the player
        // on 00.
        Assert.True(Printed("[Player] sound select_tile"));
        Assert.Equal("0", Counter);
        Assert.Equal("00", Player.currentTile.name);
    }

    [Fact]
    public void StarsByMoveCountAndOnlyABetterCountIsSaved()
    {
        Start("red_1");
        Run("wait 0.1", "click 30", "wait 1.5", "click 33", "wait 2.5");
        // red_1 gives three stars for 2 moves, two for 3 (10, 30, 33) and one for 4 (10, 00, 30,
        // 33).
        Assert.Equal(3, Get<GameManager_AchievementController>("GameManager").starCountThisLevel);
        Run("press GameManager ResetLevel", "wait 0.1", "click 10", "wait 0.5", "click 30", "wait 1", "click 33", "wait 2.5");
        Assert.Equal(2, Get<GameManager_AchievementController>("GameManager").starCountThisLevel);
        Assert.True(Lit(Find("Star2")));
        Assert.False(Lit(Find("Star3")));
        Run("press GameManager ResetLevel", "wait 0.1", "click 10", "wait 0.5", "click 00", "wait 0.5", "click 30", "wait 1.5", "click 33", "wait 2.5");
        Assert.Equal(1, Get<GameManager_AchievementController>("GameManager").starCountThisLevel);
        Assert.False(Lit(Find("Star2")));
        // The saved value stays 3 after the worse runs, so a lower count never overwrites it.
        Assert.Equal(3, PlayerPrefs.GetInt("Starsred_1"));
    }

    [Fact]
    public void PaletteMeterStartAndTargetByLevelColour()
    {
        Start("purple_4");
        Run("wait 0.1");
        // Palette scale y starts and ends by level: purple_4 goes from 2.2 to 2.6 and red_1 from
        // 1.53 to 2.06, each compared to 2 decimal places.
        Assert.Equal(2.2f, Find("PalleteIndicator").transform.localScale.y);
        Run("click 20", "wait 1.5", "click 00", "wait 3");
        Assert.Equal(2.6f, Find("PalleteIndicator").transform.localScale.y, 2);
        Start("red_1");
        Run("wait 0.1");
        Assert.Equal(1.53f, Find("PalleteIndicator").transform.localScale.y);
        Run("click 30", "wait 1.5", "click 33", "wait 3");
        Assert.Equal(2.06f, Find("PalleteIndicator").transform.localScale.y, 2);
    }

    [Fact]
    public void ThirdPortalIsRefusedWhileAPairIsOpenAndAClickClosesAnOpenPortal()
    {
        Start("red_2_take_2");
        Run("wait 0.1", "click 01", "click 21", "click 12");
        // With the pair 01 and 21 open, a third portal click on 12 is refused.
        Assert.False(Get<TeleportTile_TeleportScript>("12").isTeleportActive);
        Run("wait 0.1", "click 21");
        // Clicking an open portal closes both it and its partner, after which 12 can open a new
        // pair and becomes its first member.
        Assert.False(Get<TeleportTile_TeleportScript>("21").isTeleportActive);
        Assert.False(Get<TeleportTile_TeleportScript>("01").isTeleportActive);
        Run("click 12");
        Assert.True(Get<TeleportTile_TeleportScript>("12TeleportTile01").isTeleportActive);
    }

    [Fact]
    public void TeleportStepsOnInEachDirectionOrStaysBeforeAFence()
    {
        Start("red_2");
        Run("wait 0.1", "click 11", "click 33", "click 12", "wait 2");
        // The exit keeps the direction of entry: from 12 through 11 to 33, then 34; from 32
        // through 33 to 11, then 10; from 21 through 11 to 33, then 43; and from 23 through 33 to
        // 11, then 01.
        Assert.Equal("34", Player.currentTile.name);
        Run("click 33", "click 11", "click 32", "wait 2");
        Assert.Equal("10", Player.currentTile.name);
        Run("click 00", "wait 1", "click 01", "wait 1", "click 11", "click 33", "click 21", "wait 2");
        Assert.Equal("43", Player.currentTile.name);
        Run("click 33", "click 11", "click 23", "wait 2");
        Assert.Equal("01", Player.currentTile.name);
        Start("red_2_take_2");
        Run("wait 0.1", "click 01", "click 21", "click 02", "wait 2");
        // When the tile past the exit is fenced, the player stops on the exit portal 21 itself.
        Assert.Equal("21", Player.currentTile.name);
        Assert.Equal((Vector2)Find("21").transform.position, (Vector2)Find("Player").transform.position);
    }

    [Fact]
    public void TurnPickupGivesBackOneMoveOnce()
    {
        Start("green_2");
        Run("wait 0.1", "click 02", "wait 1.2");
        Assert.Equal("0", Counter);
        Run("click 00", "wait 1.2");
        // The pickup counts only once: the second move adds 1, and tile 01 is now a plain tile.
        Assert.Equal("1", Counter);
        Assert.Equal("Tiles", Find("01").tag);
    }

    [Fact]
    public void NextLevelOnTheLastSceneDoesNothing()
    {
        Start("purple_4");
        Run("wait 0.1", "press GameManager NextLevel", "press UI NextLevel", "wait 0.1");
        // purple_4 is last in order, so both NextLevel handlers leave the scene as it is and show
        // no loading screen.
        Assert.Equal("purple_4", SceneManager.GetActiveScene().name);
        Assert.False(Find("LoadingScreen").activeSelf);
    }

    [Fact]
    public void ButtonsShowAtOnceOnALaterMenuVisit()
    {
        Start("Menu");
        Run("wait 0.05");
        // Starting straight at Menu, Quit is interactive and opaque within 0.05 s and the effect
        // line is near 0 to one decimal place, unlike the -1 MenuIntro sees.
        Assert.True(Get<Button>("Quit").interactable);
        Assert.Equal(1, Get<Image>("Quit").color.a);
        Assert.Equal(0, Get<BWEffect>("Main Camera").linePosition, 1);
    }

    [Fact]
    public void TextMeshCapsAt99()
    {
        Start("red_1");
        Run("wait 0.1");
        // DirectionCounter text is set directly; a count of 150 is shown on MoveText capped at
        // "99".
        Get<Text>("DirectionCounter").text = "150";
        Run("wait 0.05");
        Assert.Equal("99", Get<TextMesh>("MoveText").text);
    }
}
