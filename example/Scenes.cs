// The game's scenes by build index, as the engine would load them: plain placement and wiring, with named blank
// clips and sprites. Cells are one unit; each level's player ends its walk-in at (0, 0).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The array position is the build index the tests load by: 0 menu, 1 watch level, 2 time
    /// level, 3 fridge level. Reordering or inserting shifts every later level.
    /// </summary>
    public static readonly IReadOnlyList<Action> BuildList = new Action[] { Menu, WatchLevel, TimeLevel, FridgeLevel };

    static void Menu()
    {
        var menu = Object("Menu", 0, 0);
        Script<MenuScript>(menu, ("mainPart", Object("Main", 0, 0, menu)), ("settingsPart", Object("Settings", 0, 0, menu)),
            ("creditsPart", Object("Credits", 0, 0, menu)));
        // Only the menu builds a GameManager, so its music in the levels comes from this one.
        var manager = Object("GameManager", 0, 0);
        manager.AddComponent<AudioSource>();
        Script<GameManagerScript>(manager, ("startClip", new AudioClip("StartMusic", 120)), ("postClip", new AudioClip("PostMusic", 120)));
        Script<ClockScript2>(Object("MenuClock", 0, 0));
    }

    static void WatchLevel()
    {
        Player();
        Clock(out var canvasWatch);
        // Kept inactive until the watch is picked up; the pickup test expects no CanvasWatch line
        // before that.
        canvasWatch.SetActive(false);
        var watch = Trigger("Watch", 3, 0);
        Script<WatchPickupScript>(watch, ("canvasWatch", canvasWatch), ("interactableWatch", Object("WatchItem", 3, 0, watch)),
            ("cutsceneOne", Object("CutsceneOne", 0, 0, watch)), ("cutsceneTwo", Object("CutsceneTwo", 0, 0, watch)));
        var fridge = Trigger("Fridge", 0, 3);
        fridge.AddComponent<AudioSource>();
        Script<FridgeScript>(fridge, ("doorBudge", new AudioClip("Budge", 0.5f)));
        var horn = Object("Horn", 0, -3);
        horn.AddComponent<AudioSource>();
        Script<SoundTestScript>(horn, ("clip", new AudioClip("Honk", 0.5f)));
        Script<NextLevelScript>(Trigger("Exit", 6, 0));
    }

    static void TimeLevel()
    {
        Player();
        var clock = Clock(out var canvasWatch);
        Tutorial(canvasWatch, 1);
        var timeFlow = Object("TimeFlow", 0, 0);
        Script<TimeFlowManager>(timeFlow, ("clockScript", clock), ("forwardMap", Object("ForwardMap", 0, 0, timeFlow)),
            ("backwardMap", Object("BackwardMap", 0, 0, timeFlow)));
        Script<FireIceScript>(Trigger("Fire", 0, 3), ("livesOnForward", true), ("clockScript", clock));
        var ice = Trigger("Ice", 3, 3);
        Script<FireIceScript>(ice, ("livesOnForward", false), ("clockScript", clock));
        // The ice carries both the shared fire/ice script and its own.
        Script<Ice_only_script>(ice);
        Fridge<SecondFridge>("SecondFridge", "secondFridgeCutscene", 6, 3, canvasWatch);

        var wind = Object("Wind", -3, 3);
        var effector = wind.AddComponent<AreaEffector2D>();
        // The wind script changes this sign on each time flip: 5 forward, -5 backward.
        effector.forceMagnitude = 5;
        Script<WindFlowScript>(wind, ("clockScript", clock), ("effector", effector),
            ("forwardParticles", Object("ForwardParticles", -3, 3, wind)), ("backwardParticles", Object("BackwardParticles", -3, 3, wind)));

        var turret = Object("Turret", -6, 2);
        // A 0.3 trigger under the turret; the tests see the shots as Fireball(Clone) copies of it.
        var fireball = Trigger("Fireball", -6, 2, 0.3f, turret);
        fireball.AddComponent<Rigidbody2D>();
        Script<Fireball_script>(fireball, ("Clock", clock));
        Script<Shooter_script>(turret, ("Clock", clock), ("Fireball", fireball));
        var wall = Object("Wall", -6, -8);
        // Unity throws if this tag is not defined in the project.
        wall.tag = "Wall";
        wall.layer = LayerMask.NameToLayer("Walls");
        wall.AddComponent<BoxCollider2D>();

        var box = Object("Box", 3, -3);
        // The box's Rigidbody2D is what moves, between markers 5 units apart at x 3 and x 8.
        Script<MovingObjectScript>(Object("Platform", 3, -3), ("clock", clock), ("pos1", Object("Pos1", 3, -3)), ("pos2", Object("Pos2", 8, -3)),
            ("movingObject", box.AddComponent<Rigidbody2D>()));

        // One row of current tiles with an empty cell between each two; the trigger covers the row.
        var water = Trigger("Water", 9.5f, -5.5f);
        // Centred at x 9.5, width 15 spans x 2 to 17 and y -6 to -5, the whole row the tiles below
        // fill.
        water.GetComponent<BoxCollider2D>().size = new Vector2(15, 1);
        var tilemap = water.AddComponent<Tilemap>();
        var names = new[] { "WaterRight", "WaterLeft", "WaterUp", "WaterDown", "WaterRightReversed", "WaterLeftReversed", "WaterUpReversed", "WaterDownReversed" };
        // Tile i goes to x = 2 + 2i, so x 2, 4, ... 16 with odd cells empty; the reversed tiles
        // take x 10 to 16.
        for (int i = 0; i < names.Length; i++) tilemap.SetTile(new Vector3Int(2 + 2 * i, -6, 0), new Tile(names[i]));
        water.AddComponent<AudioSource>();
        Script<WaterEffectScript>(water, ("tilemap", tilemap), ("waterClip", new AudioClip("Water", 1)));

        Script<NextLevelScript>(Trigger("Exit", 10, 0));
    }

    static void FridgeLevel()
    {
        Player();
        Clock(out var canvasWatch);
        Tutorial(canvasWatch, 2);
        Fridge<ThirdFridge1>("ThirdFridge", "thirdFridgeCutscene", 3, 0, canvasWatch);
    }

    /// <summary>Walks in from (-4.2, 0) to (0, 0); the Kill clip's event calls ReloadLevel one second in.</summary>
    static void Player()
    {
        var player = Object("Player", -4.2f, 0);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        // At 0.8 rather than 1, it meets a one-unit trigger at y 3 with its centre at 2.1.
        player.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        var animator = player.AddComponent<Animator>();
        animator.AddEvent("Kill", "ReloadLevel", 1);
        Script<PlayerControllerScript>(player, ("movementSpeed", 5f), ("cutsceneMaster", Object("CutsceneMaster", 0, 0)),
            ("CutsceneOnStart", true), ("animator", animator));
    }

    /// <summary>CanvasWatch holds the face image, the dial Clock inside it, and the explosion screen.</summary>
    static ClockScript Clock(out GameObject canvasWatch)
    {
        canvasWatch = Object("CanvasWatch", 0, 0);
        var face = Object("Face", 0, 0, canvasWatch);
        var image = face.AddComponent<Image>();
        image.sprite = new Sprite("ForwardFace");
        var clock = Object("Clock", 0, 0, face);
        clock.AddComponent<AudioSource>();
        // forwardSprite is the face's starting sprite itself, so the face opens on the forward
        // side.
        return Script<ClockScript>(clock, ("parent", image), ("forwardSprite", image.sprite), ("backwardSprite", new Sprite("BackwardFace")),
            ("explosionScreen", Object("ExplosionScreen", 0, 0, canvasWatch)), ("cooldownClip", new AudioClip("Cooldown", 0.3f)),
            ("explosionClip", new AudioClip("Explosion", 2)), ("timeFlipClip", new AudioClip("TimeFlip", 0.3f)));
    }

    static void Tutorial(GameObject canvasWatch, int index)
    {
        var tutorial = Object("Tutorial", 0, 0);
        Script<Lvl2Script>(tutorial, ("canvasWatch", canvasWatch), ("cutsceneScreen", Object("TutorialScreen", 0, 0, tutorial)), ("cutsceneIndex", index));
    }

    static void Fridge<T>(string name, string cutsceneField, float x, float y, GameObject canvasWatch) where T : MonoBehaviour, new()
    {
        var fridge = Trigger(name, x, y);
        fridge.AddComponent<AudioSource>();
        // The cutscene field name differs per fridge type; the child is named like
        // SecondFridgeCutscene, which the tests look up.
        Script<T>(fridge, (cutsceneField, Object(name + "Cutscene", 0, 0, fridge)),
            ("canvasWatch", canvasWatch), ("doorOpenClip", new AudioClip("DoorOpen", 0.5f)), ("explosionClip", new AudioClip("Explosion", 2)));
    }

    static GameObject Object(string name, float x, float y, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        // The Transform.parent setter keeps world position, so a child placed at its parent's
        // coordinates sits on it.
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    static GameObject Trigger(string name, float x, float y, float size = 1, GameObject parent = null)
    {
        var gameObject = Object(name, x, y, parent);
        var collider = gameObject.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = new Vector2(size, size);
        return gameObject;
    }

    /// <summary>Adds a script with its serialized fields set, as the scene file does.</summary>
    static T Script<T>(GameObject gameObject, params (string field, object value)[] fields) where T : MonoBehaviour, new()
    {
        var script = gameObject.AddComponent<T>();
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        return script;
    }
}
