/*
 * Drives the game end to end through scripted steps: each test calls Start with a scene name, or
 * null to boot from the beginning, then Run with command strings ("wait", "click", "press", "set")
 * executed in the order given, and then checks scene objects, PlayerPrefs, Time.timeScale,
 * AudioListener.volume and the printed trace. The helpers come from the statically imported Game
 * class. Parallel execution is switched off for the assembly because the tests all read and write
 * the same static engine state, so concurrent runs could let one test's writes reach another's
 * checks.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of the game, run through the example's scenes.
public class Jobs
{
    [Fact]
    public void BootAndSplash()
    {
        // Booting from null shows the splash first: it is almost fully opaque at 1.5 s, has faded
        // below 0.1 alpha by 2.9 s (1.5 + 1.4), and the Menu scene is active by 3.1 s.
        Start(null);
        Run("wait 1.5");
        Assert.True(Get<Image>("SplashImage").canvasRenderer.GetAlpha() > 0.95f);
        Run("wait 1.4");
        Assert.True(Get<Image>("SplashImage").canvasRenderer.GetAlpha() < 0.1f);
        // showBwEEffect is already 1 once the splash has faded; MenuIntro, which also boots from
        // null, later finds it back at 0.
        Assert.Equal(1, PlayerPrefs.GetInt("showBwEEffect"));
        Run("wait 0.2");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuIntro()
    {
        Start(null);
        // At 3.1 s the menu intro is still running, so the Options press is ignored: the button is
        // not interactable, Quit is still transparent and the camera effect line is near 1.
        Run("wait 3.1", "press Options Open");
        Assert.False(Get<Button>("Options").interactable);
        // Quit carries both an Image and a Text, and the checks read the colour from each.
        Assert.Equal(0, Get<Image>("Quit").color.a);
        Assert.False(Find("OptionsPanel").activeSelf);
        Assert.True(Get<BWEffect>("Main Camera").linePosition > 0.9f);
        // After a further 4.1 s, 7.2 s in total, the same press opens the panel, the effect line
        // is parked at -1 and the flag is cleared.
        Run("wait 4.1", "press Options Open");
        Assert.True(Get<Button>("Quit").interactable);
        Assert.True(Get<Text>("Quit").color.a >= 1);
        Assert.True(Find("OptionsPanel").activeSelf);
        Assert.Equal(-1, Get<BWEffect>("Main Camera").linePosition);
        Assert.Equal(0, PlayerPrefs.GetInt("showBwEEffect"));
    }

    [Fact]
    public void OptionsPanelOpensAndCloses()
    {
        // Starting straight at Menu skips the splash, and the short wait lets the scene run before
        // the first press.
        Start("Menu");
        Run("wait 0.1", "press Options Open");
        Assert.True(Find("OptionsPanel").activeSelf);
        Run("press Options Close");
        Assert.False(Find("OptionsPanel").activeSelf);
    }

    [Fact]
    public void SoundMutesAndUnmutes()
    {
        Start("Menu");
        Run("wait 0.1", "press Sound Mute");
        // Mute and UnMute set the global listener volume to exactly 0 and 1.
        Assert.Equal(0, AudioListener.volume);
        Run("press Sound UnMute");
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ResetProgressErasesStars()
    {
        Start("Menu");
        // The saved-stars key is "Stars" followed by the level name; HasKey being false shows the
        // reset deletes the key rather than writing zero.
        PlayerPrefs.SetInt("Starswhite_0", 3);
        Run("wait 0.1", "press Options Open", "press ResetButton ResetProgress");
        Assert.False(PlayerPrefs.HasKey("Starswhite_0"));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Start("Menu");
        Run("wait 0.1", "press Quit ClickExit");
        // A quit is observed through EngineLoop.QuitRequested instead of the process ending.
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void LevelSelectLightsSavedStars()
    {
        Start("Menu");
        // Two saved stars for white_1 light the first two of the three stars under its button, in
        // order; white_0 has no saved key, so its first star stays dark.
        PlayerPrefs.SetInt("Starswhite_1", 2);
        Run("wait 0.1");
        Transform stars = Find("white_1").transform.GetChild(0);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => Lit(stars.GetChild(i).gameObject)));
        Assert.False(Lit(Find("white_0").transform.GetChild(0).GetChild(0).gameObject));
    }

    [Fact]
    public void OpenLevelBehindLoadingScreen()
    {
        Start("Menu");
        // Opening a level shows the loading screen and disables the EventSystem at once, so menu
        // input stops while red_1 loads.
        Run("wait 0.1", "press red_1 Open");
        Assert.True(Find("LoadingScreen").activeSelf);
        Assert.False(Find("EventSystem").activeSelf);
        Run("wait 0.1");
        Assert.Equal("red_1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicBySceneAndSoundEffects()
    {
        Start(null);
        Run("wait 1");
        // During the first second after boot no music has started, so no trace line contains
        // "play".
        Assert.DoesNotContain(EngineLoop.Trace, line => line.Contains("play"));
        Start("Menu");
        Run("wait 0.1");
        // Music is traced as "[object] play clip on source" and effects as "[object] sound name".
        Assert.True(Printed("[AudioManager] play menu_cylinder6 on MusicWhiteMenu"));
        Start("green_2");
        // On green_2 the move to 02 passes over the turn pickup at 01, which is why pickup_turn is
        // traced under 01.
        Run("wait 0.1", "click 02", "wait 1", "press GameManager ResetLevel");
        Assert.True(Printed("[AudioManager] play green_cylinder3 on MusicGreen"));
        Assert.True(Printed("[Player] sound select_tile"));
        Assert.True(Printed("[01] sound pickup_turn"));
        Assert.True(Printed("[GameManager] sound reset"));
    }

    [Fact]
    public void LevelGenerationFromDataFile()
    {
        Start("red_1");
        Transform tiles = Find("TileManager").transform;
        // red_1 has 16 tiles, and they are named row then column, so the fifth child, 10, starts
        // the second row of four.
        Assert.Equal(16, tiles.childCount);
        Assert.Equal("00 01 02 03 10", string.Join(" ", Enumerable.Range(0, 5).Select(i => tiles.GetChild(i).name)));
        // Each tile's tag gives its kind; the hole at 01 is also a wall and sits on layer 0, while
        // plain tiles and the goal use layer 8.
        Assert.Equal(new[] { "Tiles", "Hole", "Teleporter0", "Key", "Goal" }, new[] { "00", "01", "02", "03", "33" }.Select(n => Find(n).tag));
        Assert.Equal(new[] { 8, 0, 8 }, new[] { "00", "01", "33" }.Select(n => Find(n).layer));
        Assert.True(Get<Tile_TileBehavior>("01").isWall);
        Assert.Equal(new Vector3(1, 2.1f, 3), Find("12").transform.position);
        // The iso copy of tile 12 shares its x and y but lies 12 further along z (3 to 15), with
        // sorting order -7; there is one iso copy per tile, 16 in all.
        Assert.Equal(new Vector3(1, 2.1f, 15), Find("12 ISOTILE").transform.position);
        Assert.Equal(-7, Find("12 ISOTILE").GetComponentInChildren<SpriteRenderer>().sortingOrder);
        Assert.Equal(16, Find("IsoTiles").transform.childCount);
    }

    [Fact]
    public void LevelSetUpAtStart()
    {
        Start("green_3v2");
        Run("wait 0.1");
        Assert.Equal("03", Player.currentTile.name);
        Assert.Equal((Vector2)Find("03").transform.position, (Vector2)Find("Player").transform.position);
        // green_3v2 sets two stars at 6 moves and three at 4, and the objective text shows the
        // three-star figure, "4 MOVES".
        Assert.Equal((6, 4), (Player.star2Condition, Player.star3Condition));
        Assert.Equal(2, Get<GameManager_AchievementController>("GameManager").palleteStatus);
        Assert.Equal("4 MOVES", Get<Text>("Objective").text);
        Assert.True(Printed("[PlayerSprite] animator trigger GreenLevel"));
        // Setting UpdateLevelConstants to true after a move puts the player back on start tile 03
        // and at its position.
        Run("click 13", "wait 1", "set TileManager UpdateLevelConstants true", "wait 0.1");
        Assert.Equal("03", Player.currentTile.name);
        Assert.Equal((Vector2)Find("03").transform.position, (Vector2)Find("Player").transform.position);
    }

    [Fact]
    public void MoveAlongColumnToClickedTile()
    {
        Start("red_1");
        Run("wait 0.1");
        // Tiles the player can reach in a straight line are lit; from 00, 30 shares the column.
        Assert.True(Lit(Find("30")));
        Run("click 30", "wait 1.5");
        Assert.Equal("30", Player.currentTile.name);
        Assert.Equal("1", Counter);
        Assert.Equal(new Vector3(-3, 2.1f, 1.5f), Find("Player").transform.position);
        Assert.True(Printed("[PlayerSprite] animator isWalkNorth = True"));
        // After the move north the counter reads 1 and the sprite's x scale is 0.5; from 30, goal
        // 33 on the same row becomes lit while 12 does not.
        Assert.Equal(0.5f, Find("PlayerSprite").transform.localScale.x);
        Assert.True(Lit(Find("33")));
        Assert.False(Lit(Find("12")));
    }

    [Fact]
    public void PickupsTurnAndKey()
    {
        Start("green_2");
        Run("wait 0.1", "click 02", "wait 1.2");
        // The turn pickup takes back the move that reached it, so the counter stays at 0.
        Assert.Equal("0", Counter);
        Start("white_4");
        Run("wait 0.1", "click 02", "wait 1.2");
        Assert.True(Printed("[02] sound pickup_key"));
        // The key pickup swaps the key indicator's children and turns portal 21 from Teleporter0
        // into Teleporter1 on layer 9.
        Assert.True(Find("KeyIndicator").transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Find("KeyIndicator").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(("Teleporter1", 9), (Find("21").tag, Find("21").layer));
        Start("purple_2");
        Run("wait 0.1", "click 02", "wait 1.2");
        // On purple_2 portal 21 changes only after a delay: while an Orb clone exists it is still
        // Teleporter0, and one second later the orb is gone and the tag is Teleporter1.
        Assert.Equal("Teleporter0", Find("21").tag);
        Assert.NotNull(Find("Orb(Clone)"));
        Run("wait 1");
        Assert.Equal("Teleporter1", Find("21").tag);
        Assert.Null(Find("Orb(Clone)"));
    }

    [Fact]
    public void PortalPairCarriesPlayerAcross()
    {
        Start("red_2");
        Run("wait 0.1", "click 11", "click 33");
        // Clicking two portal tiles spawns a numbered pair named after each tile, 01 for the first
        // click and 02 for the second.
        Assert.NotNull(Find("11TeleportTile01"));
        Assert.NotNull(Find("33TeleportTile02"));
        Run("click 12", "wait 2");
        // Moving from 12 into portal 11 exits at 33 and carries on one tile in the same direction
        // (column +1), ending on 34; both portals close after use.
        Assert.Equal("34", Player.currentTile.name);
        Assert.True(Printed("[11TeleportTile01] sound enterexit_portal"));
        Assert.False(Get<TeleportTile_TeleportScript>("11").isTeleportActive);
        Assert.False(Get<TeleportTile_TeleportScript>("33").isTeleportActive);
    }

    [Fact]
    public void GoalShowsWinPanelAndSavesStars()
    {
        Start("red_1");
        // Two moves reach goal 33, so the palette starts filling; the win panel appears only about
        // a second later, with time stopped and three stars saved.
        Run("wait 0.1", "click 30", "wait 1.5", "click 33", "wait 1.2");
        Assert.True(Printed("[33] sound victory"));
        Assert.True(Get<PalleteFill_Fill>("PalleteIndicator").isFilling);
        Assert.False(Find("WinPanel").activeSelf);
        Run("wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("WinPanel").activeSelf);
        Assert.True(Lit(Find("Star3")));
        Assert.Equal(3, PlayerPrefs.GetInt("Starsred_1"));
    }

    [Fact]
    public void InLevelButtons()
    {
        Start("red_1");
        Run("wait 0.1", "press GameManager PauseLevel");
        Assert.Equal(0, Time.timeScale);
        Run("press UI ResumeLevel");
        Assert.Equal(1, Time.timeScale);
        // A reset puts the player back on start tile 00.
        Run("click 30", "wait 1", "press GameManager ResetLevel", "wait 0.1");
        Assert.True(Printed("[GameManager] sound reset"));
        Assert.Equal("00", Player.currentTile.name);
        // The level order runs red_1, red_2, red_2_take_2; the UI variant hides the win panel and
        // shows the loading screen before switching.
        Run("press GameManager NextLevel", "wait 0.1");
        Assert.Equal("red_2", SceneManager.GetActiveScene().name);
        Run("press UI NextLevel");
        Assert.True(Find("LoadingScreen").activeSelf);
        Assert.False(Find("WinPanel").activeSelf);
        Run("wait 0.1");
        Assert.Equal("red_2_take_2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MoveCounterMirroredOnTextMesh()
    {
        Start("red_1");
        Run("wait 0.1", "click 30", "wait 0.1");
        // MoveText shows the same count as the move counter within 0.1 s.
        Assert.Equal("1", Get<TextMesh>("MoveText").text);
    }

    [Fact]
    public void TutorialPromptsAdvance()
    {
        Start("white_0");
        // On white_0 the first click of 10 only advances the tutorial animation and does not move
        // the player, so the counter stays 0.
        Run("wait 0.1", "click 10", "wait 1");
        Assert.True(Printed("[TutorialText] animator trigger White_1"));
        Assert.Equal("0", Counter);
        // Once the continue button is disabled the same click counts, removes Tutorial1 and fades
        // the panel out.
        Run("press TutorialText DisableContinueButton", "wait 0.1", "click 10", "wait 1");
        Assert.Equal("1", Counter);
        Assert.Null(Find("Tutorial1"));
        Assert.True(Printed("[TutorialPanel] animator play FadeOutTutorial"));
        Run("press TutorialText DisplayGoalArrow");
        Assert.True(Find("GoalArrow").activeSelf);
        // Showing the turn-counter arrow hides the goal arrow, so no more than one of these two
        // arrows is shown here at a time.
        Run("press TutorialText DisplayTurnCounterArrow");
        Assert.False(Find("GoalArrow").activeSelf);
        Assert.True(Find("TurnArrow").activeSelf);
        Run("press TutorialText DisableAllArrows");
        Assert.False(Find("TurnArrow").activeSelf);
        // white_2 holds the player while the first two markers stand, then lets go once portal 01 is on.
        Start("white_2");
        Run("wait 0.1", "press TutorialText DisableContinueButton", "wait 0.1", "click 02", "wait 1");
        Assert.Equal("00", Player.currentTile.name);
        Run("click 01", "wait 0.1", "click 02", "wait 1");
        Assert.Equal("02", Player.currentTile.name);
        Start("white_3");
        // On white_3 the first click removes Tutorial1 and fades the panel in instead of out.
        Run("wait 0.1", "click 01", "wait 0.1");
        Assert.Null(Find("Tutorial1"));
        Assert.True(Printed("[TutorialPanel] animator play FadeInTutorial"));
    }

    [Fact]
    public void AnimatedCopiesStartAtRandomPoints()
    {
        Start("Menu");
        Run("wait 0.1");
        float[] times = new[] { "Cloud1", "Cloud2", "Cloud3" }.Select(n => Get<Animator>(n).normalizedTime).ToArray();
        Assert.All(times, t => Assert.InRange(t, 0, 1));
        // Each cloud's animator time lies in 0 to 1, and the check passes as long as at least two
        // of the three differ.
        Assert.True(times.Distinct().Count() > 1);
    }
}
