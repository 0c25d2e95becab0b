// The example host: it does the Unity player's part for the scripts in src/ (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the role of the Unity player for a text console. Each command runs one or more 1/16 s
/// frames and returns a one-line snapshot of the scene.
/// </summary>
public static class Host
{
    /// <summary>
    /// Indexed by build index. A null entry marks a menu scene; otherwise the entry is the tag
    /// given to that level's exit trigger.
    /// </summary>
    static readonly string[] exits = { null, "Winning", "Wining2", "Wining3", null };
    public static bool quit;
    static List<GameObject> objects;
    static GameObject player;

    /// <summary>
    /// Any Application.Quit call sets quit, which stops the read loop in Main after the current
    /// command.
    /// </summary>
    static Host() => Application.quitting += () => quit = true;

    static void Main()
    {
        Console.WriteLine(Start());
        // The loop ends on quit or at end of input.
        for (string command; !quit && (command = Console.ReadLine()) != null;)
            Console.WriteLine(Do(command));
    }

    public static string Start()
    {
        quit = false;
        // Fixed 0.0625 s frames; "wait 0.1" becomes ceil(1.6) = 2 frames.
        Time.deltaTime = 1f / 16;
        SceneManager.buildSettings = new[] { "Menu", "Level1", "Level2", "Level3", "EndMenu" };
        Load(0);
        return Line();
    }

    static GameObject Add(string tag)
    {
        objects.Add(new GameObject { tag = tag });
        return objects[^1];
    }

    /// <summary>
    /// Inactive objects are skipped, so a hidden key or door cannot be touched again.
    /// </summary>
    static GameObject Find(string tag) => objects.Find(o => o.tag == tag && o.activeSelf);

    /// <summary>
    /// Clearing pending makes a requested load run once, and clearing routines drops the old
    /// scene's coroutines. objects[0] is always the sound object, and objects[1] holds QuitMenu
    /// only on menu scenes, which is the slot Do reads.
    /// </summary>
    static void Load(int index)
    {
        SceneManager.active = index;
        SceneManager.pending = null;
        MonoBehaviour.routines.Clear();
        objects = new List<GameObject>();
        player = null;
        Add("Untagged").AddComponent<AudioSource>().gameObject.AddComponent<SoundManage>();
        if (exits[index] == null)
            Add("Untagged").AddComponent<QuitMenu>().gameObject.AddComponent<MusicManager>();
        else
        {
            player = Add("Player");
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<Animator>();
            player.AddComponent<Rigidbody2D>();
            var script = player.AddComponent<PlayerMovementScript>();
            foreach (var tag in new[] { "Ground", "Key", "DoorClosed", "Boost", "removeBoost", "Die", "Die2", exits[index] })
                Add(tag).AddComponent<Collider2D>();
            // These lookups work only after the colliders above exist.
            script.key = Find("Key");
            script.doorClose = Find("DoorClosed");
            // Added after the lookups and hidden, so Find never returns it.
            script.doorOpen = Add("Untagged");
            script.doorOpen.SetActive(false);
        }
        // Start is sent only after every object exists, so scripts see the references set above.
        foreach (var o in objects)
            o.SendMessage("Start");
    }

    public static string Do(string command)
    {
        var words = command.Split(' ');
        // On a level, objects[1] is the player, so menu is null and menu commands fall through to
        // the default.
        var menu = objects[1].GetComponent<QuitMenu>();
        // The trigger comes from the last word: "touch Key" finds the active object tagged Key.
        var trigger = player == null ? null : Find(words[^1])?.GetComponent<Collider2D>();
        var ground = player == null ? null : new Collision2D { gameObject = Find("Ground") };
        int frames = 1;
        switch (words[0])
        {
            // Keys are held for one frame only, because Frame clears them after Update.
            case "D" or "Q" or "Space": Input.held.Add(Enum.Parse<KeyCode>(words[0])); break;
            case "touch" when trigger != null: player.SendMessage("OnTriggerEnter2D", trigger); break;
            case "land" when ground != null:
                var body = player.GetComponent<Rigidbody2D>();
                // With no gravity, landing must zero vertical speed here.
                body.velocity = body.velocity with { y = 0 };
                player.SendMessage("OnCollisionEnter2D", ground);
                break;
            case "leave" when ground != null: player.SendMessage("OnCollisionExit2D", ground); break;
            // "wait 1" gives 16 frames. A non-positive or unreadable value falls through to the
            // default.
            case "wait" when float.TryParse(words[^1], out var seconds) && seconds > 0:
                frames = (int)Math.Ceiling(seconds / Time.deltaTime);
                break;
            case "play" when menu != null: menu.PlayGame(); break;
            case "quit" when menu != null: menu.QuitGame(); break;
            case "music" when menu != null && words[^1] is "on" or "off":
                menu.GetComponent<MusicManager>().toggleMusic(words[^1] == "on");
                break;
            default:
                return $"nothing here for '{command}'";
        }
        // Every accepted command runs at least one frame.
        while (frames-- > 0)
            Frame();
        return Line();
    }

    /// <summary>
    /// Order matters: time advances, active objects update, due coroutines resume, input clears,
    /// and then a pending scene load is applied before the line is built.
    /// </summary>
    static void Frame()
    {
        Time.time += Time.deltaTime;
        foreach (var o in objects.Where(o => o.activeSelf))
            o.SendMessage("Update");
        MonoBehaviour.RunDue();
        Input.held.Clear();
        if (SceneManager.pending is int index)
            Load(index);
    }

    static string Line()
    {
        // Draining played makes each line show only the clips played since the previous line.
        var line = $"{SceneManager.GetActiveScene().name} clips=[{string.Join(",", AudioSource.played)}] music={MusicManager.audioState}";
        AudioSource.played.Clear();
        if (player == null)
            return line;
        var script = player.GetComponent<PlayerMovementScript>();
        var anim = player.GetComponent<Animator>();
        line += $" x={player.transform.position.x} flipX={player.GetComponent<SpriteRenderer>().flipX} vy={player.GetComponent<Rigidbody2D>().velocity.y}";
        foreach (var name in new[] { "isRuning", "isJumping", "isDead" })
            line += $" {name}={anim.GetBool(name)}";
        return line + $" haveKey={PlayerMovementScript.haveKey} keyShown={script.key.activeSelf} doorOpen={script.doorOpen.activeSelf}"
            + $" jumpForce={script.jumpForce} moveSpeed={script.moveSpeed}";
    }
}
