// The console example: it does the engine's part. It builds the range from the real scripts with the
// values a scene would hold, then reads lines "N [held inputs]", runs N frames with those held and
// prints a line of state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class ShootingRange
{
    public GameObject player, camera, gun, slider, score, target, box, keycard, door;

    /// <summary>
    /// Reads standard input to its end, running each line as frames and printing one state line
    /// after it; a blank line runs no frame but still prints the state.
    /// </summary>
    public static void Main()
    {
        var range = Build();
        for (string line; (line = Console.ReadLine()) != null;) {
            range.Run(line);
            Console.WriteLine(range.State());
        }
    }

    public static ShootingRange Build()
    {
        // The scene, input, time, gravity and cursor are static, so clearing first keeps a second
        // Build (one per test) from adding to the objects of the last one.
        Engine.Clear();
        var range = new ShootingRange();
        // The floor spans y -1 to 0, so the player box, centred at y 1 with height 2, starts
        // standing on its top.
        Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
        new GameObject("Gravity").AddComponent<Gravity>();
        new GameObject("GameManager").AddComponent<GameManager>();

        range.player = Box("Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1));
        range.player.AddComponent<Rigidbody>();
        range.player.AddComponent<PlayerMovement>();
        range.player.AddComponent<MouseLook>();
        range.camera = Child("Main Camera", range.player, new Vector3(0, 0.8f, 0));
        range.camera.tag = "MainCamera";
        range.camera.AddComponent<Camera>();
        range.camera.AddComponent<Interact>().uimessage = range.camera.AddComponent<Text>();

        range.gun = Child("Gun", range.camera, new Vector3(0.3f, -0.3f, 0.6f));
        range.gun.AddComponent<Aim>().endSL = new Vector3(0, -0.2f, 0.6f);
        range.slider = Child("Slider", range.gun, new Vector3(0, 0.1f, 0));
        range.slider.AddComponent<SliderMove>();
        range.score = new GameObject("Score");
        range.score.AddComponent<ShowPoints>().myScore = range.score.AddComponent<Text>();
        // Parked at y -50 and kinematic, so Simulate skips it and it never falls; Ballistic gets
        // only its transform, as bullet_model.
        var ball = Box("Ball", new Vector3(0, -50, 0), new Vector3(0.2f, 0.2f, 0.2f));
        ball.AddComponent<Rigidbody>().isKinematic = true;
        var bullet = ball.AddComponent<BulletBreak>();
        bullet.bounces = 3;
        bullet.counter = range.score.transform;
        bullet.pointDing = Sound("Ding");
        var ballistic = range.gun.AddComponent<Ballistic>();
        ballistic.laser = Sound("Laser");
        ballistic.bullet_model = ball.transform;
        ballistic.slider = range.slider.transform;
        ballistic.startS = range.slider.transform.localPosition;
        ballistic.backS = new Vector3(0, 0.1f, -0.2f);
        range.gun.AddComponent<Hitscan>().laser = ballistic.laser;

        range.target = Box("Target", new Vector3(0, 1.5f, 20), new Vector3(2, 2, 0.5f));
        range.target.tag = "Point";
        range.target.AddComponent<MovingTarget>().endT = new Vector3(6, 1.5f, 20);
        range.box = Box("Box", new Vector3(0, 1, -5), new Vector3(2, 2, 2));
        range.box.AddComponent<Rigidbody>();
        // The keycard lies 3 to the player's left and the door 4 to the right, so a quarter turn
        // of the body either way faces one of them.
        range.keycard = Item("Blue Keycard", "key", new Vector3(-3, 1.8f, 0), new Vector3(0.1f, 0.5f, 0.5f));
        range.door = Item("Blue Door", "door", new Vector3(4, 1.5f, 0), new Vector3(0.5f, 3, 2));
        var sliding = range.door.AddComponent<SlidingDoor>();
        sliding.start = range.door.transform.localPosition;
        sliding.end = new Vector3(4, 1.5f, 2.5f);
        return range;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        var o = new GameObject(name);
        o.transform.localPosition = position;
        o.AddComponent<BoxCollider>().size = size;
        return o;
    }

    /// <summary>
    /// The parent is set before the offset, so localPosition is the offset from the parent, and
    /// moving or turning the parent carries the child.
    /// </summary>
    static GameObject Child(string name, GameObject parent, Vector3 localPosition)
    {
        var o = new GameObject(name);
        o.transform.parent = parent.transform;
        o.transform.localPosition = localPosition;
        return o;
    }

    static GameObject Item(string name, string type, Vector3 position, Vector3 size)
    {
        var o = Box(name, position, size);
        var item = o.AddComponent<Item>();
        item.itemname = name;
        item.itemtype = type;
        return o;
    }

    static AudioSource Sound(string name) => new GameObject(name).AddComponent<AudioSource>();

    // "N [held inputs]": keys by their KeyCode names, MouseX=v and MouseY=v.
    public void Run(string line)
    {
        // Words split on spaces with empties dropped; the first is the frame count and the rest
        // are held for every one of those frames. An empty line returns before any frame runs, a
        // count of zero or less runs none, and a count that is not a number makes int.Parse throw.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var held = new List<KeyCode>();
        float mouseX = 0, mouseY = 0;
        // A key name must match a KeyCode member exactly or Enum.Parse throws. Each frame's held
        // set becomes the next frame's previous set, so a key counts as pressed only on the first
        // frame of a line, and a key held on two lines in a row is one press.
        foreach (var word in words.Skip(1)) {
            // Substring(7) drops the seven characters of the MouseX= prefix; the invariant culture
            // makes 0.5 parse the same in any locale.
            if (word.StartsWith("MouseX=")) mouseX = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
            else if (word.StartsWith("MouseY=")) mouseY = float.Parse(word.Substring(7), CultureInfo.InvariantCulture);
            else held.Add(Enum.Parse<KeyCode>(word));
        }
        for (int frames = int.Parse(words[0]); frames > 0; frames--) Engine.Frame(held, mouseX, mouseY);
    }

    /// <summary>
    /// Positions print with two decimals through Vector3.ToString, balls counts only BulletBreak
    /// objects whose doTime is set, and the keyring's null slots print as empty.
    /// </summary>
    public string State()
    {
        // For a turn about x alone, x = sin(angle/2) and w = cos(angle/2), so 2·atan2(x, w) gives
        // the angle back: a 30° pitch has x = sin 15°, w = cos 15° and prints 30.
        var pitch = camera.transform.localRotation;
        var message = camera.GetComponent<Text>();
        return $"frame {Time.frameCount} player {player.transform.position} pitch {2 * Math.Atan2(pitch.x, pitch.w) * 180 / Math.PI:F0}"
            + $" gun {gun.transform.localPosition} slider {slider.transform.localPosition}"
            + $" balls {Object.FindObjectsOfType<BulletBreak>().Count(b => b.doTime)} score \"{score.GetComponent<Text>().text}\""
            + $" box {box.transform.position} target {target.transform.position} door {door.transform.position}"
            + $" keyring [{string.Join(",", camera.GetComponent<Interact>().keyring)}]"
            + $" message \"{message.text}\" alpha {message.color.a:F2} cursor {Cursor.lockState}";
    }
}
