// Does Unity's part: builds the scenes in code, reads keys from standard input, runs the frames.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // The builder must be set before LoadScene, which calls it; the run then starts in scene
        // 0, level 1.
        SceneManager.builder = Build;
        SceneManager.LoadScene(0);
        // Reads until input ends or a line leads to Application.Quit, printing a status line after
        // each input line.
        for (string line; (line = Console.ReadLine()) != null && !Step(line);)
        {
            Console.WriteLine($"t={Time.time:0.00} scene={SceneManager.GetActiveScene().buildIndex} level={MenuScript.level}" +
                string.Concat(Engine.All<GameManagerScript>().Select(gm => $" timer={gm.TextObject.GetComponent<Text>().text} lives={gm.lives} {gm.Background.GetComponent<SpriteRenderer>().color}")) +
                string.Concat(Engine.All<Rigidbody2D>().Select(b => $" {b.gameObject.name} {b.transform.position.x:0.00},{b.transform.position.y:0.00}")));
        }
    }

    public static bool Step(string line)
    {
        var words = line.Split();
        // Only words that name a KeyCode are held, and only for this line's frames; a key left off
        // the next line counts as released.
        Input.held = words.Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>).ToHashSet();
        foreach (var word in words)
        {
            // A word that matches a public MenuScript method, such as playLevel2, calls that
            // method on a new instance before any frame runs.
            typeof(MenuScript).GetMethod(word)?.Invoke(new MenuScript(), null);
        }
        // A leading number sets the frame count, otherwise one frame runs: "10 RightArrow" gives
        // ten frames, "0" gives none.
        for (int i = int.TryParse(words[0], out int n) ? n : 1; i > 0; i--)
        {
            Engine.Frame();
        }
        return Application.quitCalled;
    }

    // Scene 1 is the menu; 0, 2 and 3 are levels 1 to 3.
    public static void Build(int index)
    {
        if (index == 1)
        {
            At("Menu").AddComponent<MenuScript>();
            return;
        }
        At("Camera").AddComponent<Camera>();
        // Naming layer 8 lets LayerMask.GetMask("Ground") return 1 << 8, which matches the Ground
        // object's layer.
        LayerMask.layers[8] = "Ground";
        At("Ground", 0, -4.5f, 40, 1).layer = 8;
        At("Zeppelin", 0, 6, 40, 1);
        var player = At("Player", 0, -3.5f, 1, 1);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        var script = player.AddComponent<Player>();
        foreach (var (field, value) in new[] { ("speed", 6f), ("dashSpeed", 15f), ("fJumpVelocity", 8f) })
        {
            // Sets non-public instance fields by name; a name that Player lacks makes GetField
            // return null, and the call then throws.
            typeof(Player).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);
        }
        var nail = At("Nail", 0, 0, 0.2f, 0.5f);
        nail.GetComponent<Collider2D>().isTrigger = true;
        nail.AddComponent<Rigidbody2D>();
        nail.AddComponent<NailScript>().upForce = 10;
        // The nail is a template: outside the scene list it runs no scripts and collides with
        // nothing, while Instantiate still copies its components.
        GameObject.scene.Remove(nail);
        var gm = At("GameManager").AddComponent<GameManagerScript>();
        gm.nails = nail;
        gm.spawnRate = 3;
        gm.spawnPoints = new[] { -5f, 0, 5 }.Select(x => At("Spawn", x, 4).transform).ToArray();
        (gm.TextObject = At("Timer")).AddComponent<Text>();
        var scroller = At("Scroller").AddComponent<ScrollingBackground>();
        // Two backgrounds at x 0 and 20, each with bounds of 20 by 10, sit side by side.
        scroller.sprites.AddRange(new[] { gm.Background = At("Background"), gm.Background2 = At("Background", 20) }.Select(o => o.AddComponent<SpriteRenderer>()));
        scroller.sprites.ForEach(s => s.bounds = new(new(20, 10, 0)));
    }

    static GameObject At(string name, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var o = new GameObject(name) { tag = name, transform = { position = new(x, y, 0) } };
        if (width > 0)
        {
            o.AddComponent<BoxCollider2D>().size = new(width, height);
        }
        return o;
    }
}
