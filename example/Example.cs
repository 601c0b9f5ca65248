// Stands in for the scene file and the player's input: builds the scene's objects, then plays each line
// of standard input as one frame and prints every live object after it.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    public static void Main()
    {
        Build();
        Print();
        // Print sits in the loop's step, so the scene is printed after every played line; the loop
        // stops at end of input or once Application.hasQuit is set.
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null; Print()) Play(line);
    }

    /// <summary>
    /// Reset comes first so Build can be called again, as the tests do, dropping every earlier
    /// object, timer, coroutine and input; the closing Frame runs each script's Start and first
    /// Update and leaves Time.time at 0.02.
    /// </summary>
    public static void Build()
    {
        PlayerLoop.Reset();
        var player = Make("Player", default);
        player.AddComponent<CharacterMovement>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        var pivot = Make("CameraPivot", new Vector3(0, 1.5f, 0), player);
        var camera = Make("Main Camera", new Vector3(0, 2.5f, -5), pivot);
        camera.AddComponent<Camera>();
        var look = camera.AddComponent<CameraScript>();
        look.Target = pivot.transform;
        look.Player = player.transform;
        Make("HealthText", default).AddComponent<Text>();
        Make("GameOver", default).AddComponent<Text>().enabled = false;
        var staff = Item<Staff>("Staff", new Vector3(3, 0, 0));
        Make("Tip", new Vector3(3, 1, 0), staff).AddComponent<Collider>();
        // Projectile and Fire sit ten units below the origin; the tests look for clones of both by
        // name.
        var projectile = Make("Projectile", new Vector3(0, -10, 0));
        projectile.AddComponent<Projectile>();
        projectile.AddComponent<Collider>();
        Make("Fire", new Vector3(0, -10, 0));
        var tree = Make("Tree", new Vector3(0, 0, 10));
        tree.AddComponent<Tree>().logs = Item<Logs>("Logs", new Vector3(-3, 0, 0));
        tree.AddComponent<Collider>();
        Item<Sword>("Sword", new Vector3(3, 0, 3));
        Item<Sword>("Knife", new Vector3(-3, 0, 3)).AddComponent<ThrowingKnife>();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Parent is set before position, so position is read in world space and stored relative to the
    /// parent: Main Camera at (0, 2.5, -5) under the pivot at (0, 1.5, 0) gets localPosition (0, 1,
    /// -5).
    /// </summary>
    static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.parent = parent?.transform;
        made.transform.position = position;
        return made;
    }

    /// <summary>
    /// Without its Collider, PlayerLoop would ignore collide and trigger lines naming the item.
    /// </summary>
    static GameObject Item<T>(string name, Vector3 position) where T : Component, new()
    {
        var item = Make(name, position);
        item.AddComponent<T>();
        item.AddComponent<Rigidbody>();
        item.AddComponent<Collider>();
        return item;
    }

    public static void Play(string line)
    {
        var words = line.Split(' ');
        // Null once the Player has been removed, so damage and heal then do nothing.
        var health = GameObject.Find("Player")?.GetComponent<IHasHealth>();
        var frames = 1;
        switch (words[0])
        {
            case "collide": PlayerLoop.Collide(GameObject.Find(words[1]), GameObject.Find(words[2])); break;
            case "trigger": PlayerLoop.Trigger(GameObject.Find(words[1]), GameObject.Find(words[2])); break;
            case "damage": health?.takeDamage(float.Parse(words[1])); break;
            case "heal": health?.heal(float.Parse(words[1])); break;
            // Seconds become whole 0.02 s frames: wait 5 plays 250 frames.
            case "wait": frames = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); break;
            default:
                // Any other line is comma-separated input: Name=value sets an axis, anything else
                // presses a button, and an empty line gives a frame with no input.
                foreach (var input in line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
                {
                    var axis = input.Split('=');
                    if (axis.Length == 2) Input.axes[axis[0]] = float.Parse(axis[1]); else Input.buttons.Add(input);
                }
                break;
        }
        // Frame clears input at its end, so a line's input lasts one frame; a collide or trigger
        // was delivered before it.
        for (var i = 0; i < frames && !Application.hasQuit; i++) PlayerLoop.Frame();
    }

    static void Print()
    {
        Console.WriteLine($"time {Time.time:0.00}, cursor {(Cursor.visible ? "shown" : "hidden")} {Cursor.lockState}");
        foreach (var o in PlayerLoop.objects)
        {
            var body = o.GetComponent<Rigidbody>();
            var text = o.GetComponent<Text>();
            Console.WriteLine($"  {o.name}: at {o.transform.position} rotation {o.transform.rotation} parent {o.transform.parent?.gameObject.name ?? "none"}"
                + (body == null ? "" : $", velocity {body.velocity} kinematic {body.isKinematic} mass {body.mass}")
                + (text == null ? "" : $", text \"{text.text}\" {(text.enabled ? "shown" : "hidden")}"));
        }
    }
}
