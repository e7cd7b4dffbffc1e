// The host's build list and the objects each scene holds, as the saved scenes would: names,
// tags, layers, components and inspector values that the scripts look up. No game rule is here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    // The tiles that carry the tutorial markers Tutorial1, Tutorial2, ... of each tutorial level.
    static readonly Dictionary<string, string[]> Markers = new Dictionary<string, string[]>
    {
        ["white_0"] = new[] { "10", "12", "13", "23", "33", "32" },
        ["white_1"] = new[] { "01", "02", "12" },
        ["white_2"] = new[] { "00", "02", "21", "22", "23" },
        ["white_3"] = new[] { "00", "22", "20" },
        ["green_1"] = new[] { "10", "21" },
        ["purple_1"] = new[] { "02", "22" },
    };

    // 0 Splash, 1 Menu, then one scene per level data file, in enum order.
    public static List<(string name, Action build)> BuildList()
    {
        List<(string, Action)> scenes = new List<(string, Action)> { ("Splash", Splash), ("Menu", Menu) };
        foreach (string level in Enum.GetNames(typeof(TileManager_TileGeneration.LevelDataFile)))
            scenes.Add((level, () => Level(level)));
        return scenes;
    }

    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static void CameraAndEventSystem(params Type[] components)
    {
        Make("Main Camera", null, components.Prepend(typeof(Camera)).ToArray()).tag = "MainCamera";
        Make("EventSystem", null);
    }

    static void Splash()
    {
        CameraAndEventSystem();
        AudioManager_AudioController audio = Make("AudioManager", null, typeof(AudioSource), typeof(AudioManager_AudioController)).GetComponent<AudioManager_AudioController>();
        audio.MusicPurpleGroup = new AudioMixerGroup("MusicPurple");
        audio.MusicGreenGroup = new AudioMixerGroup("MusicGreen");
        audio.MusicRedGroup = new AudioMixerGroup("MusicRed");
        audio.MusicWhiteMenu = new AudioMixerGroup("MusicWhiteMenu");
        GameObject splash = Make("SplashImage", null, typeof(Image), typeof(SplashScreenFades));
        splash.GetComponent<SplashScreenFades>().splashImage = splash.GetComponent<Image>();
    }

    static void Menu()
    {
        CameraAndEventSystem(typeof(BWEffect), typeof(FadeOverTime));
        FadeOverTime fade = GameObject.Find("Main Camera").GetComponent<FadeOverTime>();
        fade.effect = fade.GetComponent<BWEffect>();
        fade.effectDuration = 2;
        MenuButton("Options", 0.5f, typeof(ToggleOptions));
        MenuButton("Sound", 1, typeof(SoundController));
        MenuButton("Quit", 1.5f, typeof(QuitGame));
        GameObject options = Inactive(Make("OptionsPanel", null));
        Make("ResetButton", options, typeof(Button), typeof(Options_ResetProgression));
        GameObject.Find("Options").GetComponent<ToggleOptions>().targetUI = options;
        GameObject loading = Inactive(Make("LoadingScreen", null));
        foreach (string level in Enum.GetNames(typeof(TileManager_TileGeneration.LevelDataFile)))
        {
            OpenLevel open = Make(level, null, typeof(OpenLevel)).GetComponent<OpenLevel>();
            open.SelectedLevel = level;
            open.loadingScreen = loading;
            GameObject stars = Make("Stars", open.gameObject, typeof(LevelSelect_LevelProgression));
            for (int i = 1; i <= 3; i++)
                Star("Slot" + i, stars);
        }
        for (int i = 1; i <= 3; i++)
            Make("Cloud" + i, null, typeof(Animator), typeof(AnimationRandomizer));
    }

    static void MenuButton(string name, float delay, Type script)
    {
        GameObject button = Make(name, null, typeof(Button), typeof(Image), typeof(Text), typeof(ButtonFadeIn), script);
        ButtonFadeIn fade = button.GetComponent<ButtonFadeIn>();
        fade.delayDuration = delay;
        fade.effectDuration = 1;
        fade.ButtonActive = button.GetComponent<Button>();
        fade.ButtonImage = button.GetComponent<Image>();
        fade.ButtonText = button.GetComponent<Text>();
        fade.ButtonText.text = name;
    }

    // A star: child 0 the empty star, child 1 the full one, hidden.
    static GameObject Star(string name, GameObject parent)
    {
        GameObject star = Make(name, parent);
        Make("Empty", star);
        Inactive(Make("Full", star));
        return star;
    }

    static void Level(string level)
    {
        CameraAndEventSystem();
        Make("GameManager", null, typeof(GameManager_AchievementController), typeof(GameManager_LevelController), typeof(GameManager_DirectionConstants),
            typeof(GameManager_TeleportSelect), typeof(GameManager_UISelection), typeof(AudioSource));
        GameObject player = Make("Player", null, typeof(PlayerCharacter_IsometricMove), typeof(AudioSource), typeof(BoxCollider2D), typeof(Rigidbody2D));
        player.tag = "Player";
        player.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        Make("PlayerSprite", player, typeof(Animator));
        CopyText copy = Make("MoveText", player, typeof(TextMesh), typeof(CopyText)).GetComponent<CopyText>();
        TileManager_TileGeneration tiles = Make("TileManager", null, typeof(TileManager_TileGeneration)).GetComponent<TileManager_TileGeneration>();
        tiles.isoTileFolder = Make("IsoTiles", null);

        GameObject ui = Make("UI", null, typeof(UI_UISelection));
        copy.directionCounter = Make("DirectionCounter", ui, typeof(Text)).GetComponent<Text>();
        copy.directionCounter.text = "0";
        copy.myText = copy.GetComponent<TextMesh>();
        Make("Objective", ui, typeof(Text)).tag = "Objective_Turn";
        Make("PalleteIndicator", ui, typeof(RectTransform), typeof(PalleteFill_Fill)).tag = "PalleteIndicator";
        GameObject key = Make("KeyIndicator", ui);
        Make("Locked", key);
        Inactive(Make("Unlocked", key));
        GameObject win = Make("WinPanel", ui);
        for (int i = 1; i <= 3; i++)
            Star("Star" + i, win).tag = "Star" + i;
        UI_UISelection buttons = ui.GetComponent<UI_UISelection>();
        buttons.winPanel = win;
        buttons.loadingScreen = Inactive(Make("LoadingScreen", ui));
        GameObject.Find("GameManager").GetComponent<GameManager_LevelController>().uiObject = ui;
        PlayerCharacter_IsometricMove move = player.GetComponent<PlayerCharacter_IsometricMove>();
        move.speed = 3;
        move.keyIndicator = key;

        // Prefabs are templates under an inactive object.
        GameObject prefabs = Inactive(Make("Prefabs", null));
        tiles.tilePrefab = Tile("Tile", prefabs, "Top");
        tiles.fencePrefab = Tile("Fence", prefabs, "Top");
        tiles.teleportPrefab = Tile("Portal", prefabs, "Open", typeof(TeleportTile_TeleportScript), typeof(Animator));
        tiles.teleportPrefab.GetComponent<TeleportTile_TeleportScript>().isActive = true;
        Inactive(Make("Locked", tiles.teleportPrefab));
        tiles.goalPrefab = Tile("Goal", prefabs, "Top");
        Make("Portals", tiles.goalPrefab);
        Make("Symbols", tiles.goalPrefab);
        tiles.turnPickupPrefab = Tile("TurnPickup", prefabs, null);
        tiles.keyPickupPrefab = Tile("KeyPickup", prefabs, null);
        tiles.tileIsoPrefab = Make("IsoTile", prefabs);
        Make("Sprite", tiles.tileIsoPrefab, typeof(SpriteRenderer));
        if (level.StartsWith("purple"))
        {
            PortalOrbConveyance_Controller orbs = tiles.keyPickupPrefab.AddComponent<PortalOrbConveyance_Controller>();
            orbs.PortalOrbPrefab = Make("Orb", prefabs);
            Make("Trail", orbs.PortalOrbPrefab, typeof(ParticleSystem)).GetComponent<ParticleSystem>().lifetime = 0.5f;
            orbs.flightPath = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.5f), new Keyframe(1, 0));
            orbs.flightDelay = 0.5f;
            orbs.FlightTime = 1;
        }

        // The level's own code builds its tiles when its GenerateMap box is ticked in the editor.
        tiles.levelName = Enum.Parse<TileManager_TileGeneration.LevelDataFile>(level);
        tiles.tileWidth = tiles.tileLength = 1;
        tiles.GenerateMap = true;
        EngineLoop.EditModeUpdate(tiles);
        if (Markers.ContainsKey(level))
            Tutorial(level);
    }

    // A tile: child 0 its top (or, for a pickup, the animated pickup), child 1 the highlight.
    static GameObject Tile(string name, GameObject parent, string top, params Type[] components)
    {
        GameObject tile = Make(name, parent, components.Concat(new[] { typeof(Tile_TileBehavior), typeof(BoxCollider2D), typeof(AudioSource) }).ToArray());
        tile.GetComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.6f);
        if (top == null)
            Make("Pickup", tile, typeof(Animator), typeof(AnimationRandomizer));
        else
            Make(top, tile);
        Inactive(Make("Highlight", tile));
        return tile;
    }

    static void Tutorial(string level)
    {
        TutorialUI_TutorialSequence sequence = Make("Tutorial", null, typeof(TutorialUI_TutorialSequence)).GetComponent<TutorialUI_TutorialSequence>();
        Make("TutorialImage", sequence.gameObject, typeof(Image));
        sequence.white2_Seq3 = Inactive(Make("Seq3", sequence.gameObject));
        sequence.tutorialText = Make("TutorialText", null, typeof(Animator), typeof(TutorialText_ObjectsToDisplay));
        sequence.tutorialPanel = Make("TutorialPanel", null, typeof(Animator));
        Make("PanelText", sequence.tutorialPanel);
        Inactive(Make("PanelPicture", sequence.tutorialPanel));
        sequence.continueButton = Make("ContinueButton", null, typeof(Button));

        TutorialText_ObjectsToDisplay arrows = sequence.tutorialText.GetComponent<TutorialText_ObjectsToDisplay>();
        arrows.continueButton = sequence.continueButton;
        arrows.highlightIndicators = new[] { Inactive(Make("HighlightArrow1", arrows.gameObject)), Inactive(Make("HighlightArrow2", arrows.gameObject)) };
        arrows.goalIndicator = Inactive(Make("GoalArrow", arrows.gameObject));
        arrows.turnIndicator = Inactive(Make("TurnArrow", arrows.gameObject));
        arrows.resetIndicator = Inactive(Make("ResetArrow", arrows.gameObject));
        arrows.movesIndicator = Inactive(Make("MovesArrow", arrows.gameObject));

        for (int i = 0; i < Markers[level].Length; i++)
        {
            GameObject marker = Make("Tutorial" + (i + 1), null, typeof(BoxCollider2D));
            marker.tag = marker.name;
            marker.layer = LayerMask.NameToLayer("TutorialLayer");
            marker.GetComponent<BoxCollider2D>().size = new Vector2(0.9f, 0.6f);
            marker.transform.position = GameObject.Find(Markers[level][i]).transform.position;
            TutorialEvent_SequenceUpdate step = Step(marker, sequence);
            // The portal steps of white_2 and white_3 watch the level's two portals.
            if ((level == "white_2" || level == "white_3") && i < 3)
            {
                step.portal1 = GameObject.Find("01");
                step.portal2 = GameObject.Find("21");
            }
        }
        if (level == "white_0")
            Step(GameObject.FindGameObjectWithTag("Goal"), sequence);
    }

    static TutorialEvent_SequenceUpdate Step(GameObject go, TutorialUI_TutorialSequence sequence)
    {
        TutorialEvent_SequenceUpdate step = go.AddComponent<TutorialEvent_SequenceUpdate>();
        step.tutorialText = sequence.tutorialText;
        step.tutorialPanel = sequence.tutorialPanel;
        return step;
    }
}
