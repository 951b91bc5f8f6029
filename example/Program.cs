using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// Runs commands from standard input until it ends, and prints one status line for each command.
Game.Boot();
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(Game.Run(line));
}

// Does the engine's part: builds the scenes, runs the frames and turns typed commands into input.
public static class Game
{
    /// <summary>
    /// These must match the masks built by Mask below: the player's layer 6 gives mask 64, and
    /// layer 8 gives 256.
    /// </summary>
    const int PlayerLayer = 6, GroundLayer = 8, BoxLayer = 9, MouseClickLayer = 10;

    public static void Boot()
    {
        Input.horizontal = 0;
        // The stub camera is 800x600, so (400, 300) is the screen centre and its ray starts at the
        // camera's own x and y.
        Input.mousePosition = new Vector3(400, 300, 0);
        // The tests read build index 0 as the menu, 1 as the level and 2 as the last scene.
        Engine.Boot(Menu, Level, Menu);
    }

    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing or unreadable count means one frame; zero or a negative count runs no frame.
        int count = words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1;
        switch (words.FirstOrDefault())
        {
            case "right":
            case "left":
                // The axis is held only for these frames and then released, so a later "wait" does
                // not keep walking.
                Input.horizontal = words[0] == "right" ? 1 : -1;
                Frames(count);
                Input.horizontal = 0;
                break;
            case "wait":
                Frames(count);
                break;
            case "jump":
                // The key is down for exactly one frame, so one "jump" is one key press.
                Input.keyDown = KeyCode.Space;
                Frames(1);
                Input.keyDown = null;
                break;
            // Any other number of words falls through to the help text. float.Parse uses the
            // current culture and throws on a word that is not a number.
            case "click" when words.Length == 3:
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                Press(0);
                break;
            case "mode":
                Press(1);
                break;
            case "button":
                // The scene change is called directly rather than clicked. Where no UIController
                // exists, nothing happens but one frame still runs.
                UnityEngine.Object.FindAnyObjectByType<UIController>()?.NextScene();
                Frames(1);
                break;
            case "gizmos":
                // Draws without running a frame.
                Engine.DrawGizmos();
                break;
            default:
                // An empty line also lands here, because FirstOrDefault gives null; no frame runs.
                return "commands: right N, left N, wait N, jump, click X Y, mode, button, gizmos";
        }
        return Status();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static void Press(int mouseButton)
    {
        Input.mouseHeld[mouseButton] = true;
        Frames(1);
        Input.mouseHeld[mouseButton] = false;
    }

    static string Status()
    {
        // Time.time is frames times 0.02, so two decimals show every frame.
        var status = $"scene {SceneManager.GetActiveScene().buildIndex} time {Time.time:F2}";
        var player = UnityEngine.Object.FindAnyObjectByType<PlayerController>();
        // The menu has no player, so only the scene and the time are printed there.
        if (player == null)
        {
            return status;
        }
        var g = player.gravity;
        // Only the first flag set is shown, in the order up, down, left, right.
        var flag = g.up ? "up" : g.down ? "down" : g.left ? "left" : g.right ? "right" : "none";
        var gun = player.gunController;
        // Prefabs are never in Engine.objects, so only live copies are counted.
        int bullets = Engine.objects.Count(o => o.GetComponent<ProjectileBehaviour>() != null);
        return $"{status} player {player.transform.position} gravity {flag} ground {player.OnGround} {player.currentState}"
            + $" legs {player.HasChickenLegs} gun {gun.ActiveIndex} {gun.transform.rotation} bullets {bullets}"
            + $" box {UnityEngine.Object.FindAnyObjectByType<ObjectGravity>()?.transform.position}"
            + $" camera {Camera.main.transform.position}";
    }

    static void Menu()
    {
        Place("Main Camera", new Vector3(0, 0, -10)).AddComponent<Camera>();
        Place("Canvas", Vector3.zero).AddComponent<UIController>();
    }

    static void Level()
    {
        // The floor's top is at y 0 and the ceiling's underside at y 10. The walls' inner faces
        // are at x -20 and 20.
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(42, 1, 1), GroundLayer);
        Box("Ceiling", new Vector3(0, 10.5f, 0), new Vector3(42, 1, 1), GroundLayer);
        Box("Left Wall", new Vector3(-20.5f, 5, 0), new Vector3(1, 12, 1), GroundLayer);
        Box("Right Wall", new Vector3(20.5f, 5, 0), new Vector3(1, 12, 1), GroundLayer);

        // A unit box centred at y 0.5 rests on the floor's top at 0.
        var player = Place("Player", new Vector3(0, 0.5f, 0), PlayerLayer);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        var controller = player.AddComponent<PlayerController>();
        controller.gravity = player.AddComponent<PlayerGravity>();
        controller.gravity.down = true;
        controller.animationController = player.AddComponent<AnimationController>();
        controller.detector = Set(Place("Detection", player).AddComponent<DetectionSystem>(), "_groundLayer", Mask(GroundLayer));
        controller.input = Set(Place("Input", player).AddComponent<InputSystem>(), "mouseClickLayer", Mask(MouseClickLayer));
        controller.input.JumpKey = KeyCode.Space;
        var gun = Place("Gun", player);
        // The kind is also the name of the GravityBullet field set to true. The order Up, Down,
        // Left, Right is the order the gun's modes step through.
        var bullets = new[] { "Up", "Down", "Left", "Right" }.Select(kind => Bullet(kind, BoxLayer)).ToArray();
        controller.gunController = Set(gun.AddComponent<GunController>(),
            "_bulletPrefabs", bullets, "_shootingPoint", gun.transform, "_gunObject", gun);
        Set(controller, "speed", 5, "jumpStrength", 7, "characterSprite", Place("Sprite", player));

        var box = Box("Box", new Vector3(3, 3, 0), new Vector3(1, 1, 1), BoxLayer);
        box.AddComponent<Rigidbody>();
        box.AddComponent<ObjectGravity>();
        Place("Gravity Manager", Vector3.zero).AddComponent<GravityManager>().gravitationalObjects = new List<ObjectGravity>();
        Set(Trigger("Up Pickup", new Vector3(16, 0.5f, 0)).AddComponent<GravityCollectible>(), "up", true);
        Set(Trigger("Reverse Pickup", new Vector3(-4, 2.5f, 0)).AddComponent<GravityCollectible>(), "reverse", true);
        Set(Trigger("Chicken Coin", new Vector3(6, 0.5f, 0)).AddComponent<ChickenCoinBehaviour>(),
            "_whoIsCollectingThisLayer", Mask(PlayerLayer));

        var turret = Place("Turret", new Vector3(12, 9, 0));
        // The turret fires an Up bullet masked to the player, so a hit turns the player's gravity
        // up.
        Set(turret.AddComponent<EnemyTurretController>(), "_bulletPrefab", Bullet("Up", PlayerLayer),
            "_shootingPoint", turret.transform, "playerLayerMask", Mask(PlayerLayer),
            "DetectionBoxTf", Place("Detection Box", new Vector3(12, 1, 0)).transform,
            "DetectionBoxSize", new Vector3(4, 2, 1), "gizmosColor", new Color(1, 0, 0, 1));
        Trigger("Lose Collider", new Vector3(-4, 9.5f, 0), new Vector3(4, 1, 1)).AddComponent<LoseCollider>();
        Trigger("End Portal", new Vector3(-18, 0.5f, 0)).AddComponent<EndPortal>();
        // Depth 0 gives the plane a flat face at z 0. Click rays start at the camera's z of -10
        // and hit that face, so a click lands on the level's plane.
        Trigger("Mouse Click Plane", Vector3.zero, new Vector3(100, 100, 0), MouseClickLayer);

        var camera = Place("Main Camera", new Vector3(0, 0.5f, -10));
        camera.AddComponent<Camera>();
        camera.AddComponent<PlayerCamera>().offset = new Vector3(0, 0, -10);
    }

    static GameObject Bullet(string kind, int targetLayer)
    {
        // Being kept out of Engine.objects, the prefab neither moves nor collides until
        // Instantiate copies it.
        var bullet = new GameObject(kind + " Bullet", prefab: true);
        bullet.AddComponent<Rigidbody>();
        var box = bullet.AddComponent<Collider>();
        box.size = new Vector3(0.5f, 0.5f, 0.5f);
        // As triggers, bullets are not pushed out of walls, and they report OnTriggerEnter
        // instead.
        box.isTrigger = true;
        Set(bullet.AddComponent<GravityBullet>(), kind, true, "DamageableMask", Mask(targetLayer), "BulletSpeed", 10f);
        return bullet;
    }

    static GameObject Place(string name, Vector3 position, int layer = 0)
    {
        var placed = new GameObject(name) { layer = layer };
        placed.transform.position = position;
        return placed;
    }

    static GameObject Place(string name, GameObject parent)
    {
        // The child starts on its parent, so its local offset is zero.
        var child = Place(name, parent.transform.position);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size, int layer, bool trigger = false)
    {
        var placed = Place(name, position, layer);
        var box = placed.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
        return placed;
    }

    static GameObject Trigger(string name, Vector3 position, Vector3? size = null, int layer = 0) =>
        Box(name, position, size ?? new Vector3(1, 1, 1), layer, trigger: true);

    /// <summary>
    /// C# uses only the low five bits of a shift count, so a layer of 32 or more wraps round.
    /// </summary>
    static LayerMask Mask(int layer) => 1 << layer;

    // Sets serialized fields by name, as a scene file does: pairs of name and value.
    static T Set<T>(T target, params object[] namesAndValues)
    {
        // Names and values come in pairs; an odd count fails at namesAndValues[i + 1].
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            var type = target.GetType();
            FieldInfo field;
            // GetField does not return private fields declared on a base class, so the base types
            // are walked. A name found on no type ends with type becoming null and a
            // NullReferenceException.
            while ((field = type.GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
            {
                type = type.BaseType;
            }
            field.SetValue(target, namesAndValues[i + 1]);
        }
        return target;
    }
}
