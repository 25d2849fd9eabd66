/*
 * Drives the game through Program.Build and Program.Step, as the console start does, and asserts
 * on the resulting scene: menu choices and quitting, the timer, nail spawning and lives, and the
 * player's run, jump and dash. It also checks background wrapping. Load rebuilds a scene and runs
 * one frame, so Awake and Start have run before a test changes any fields. Static state such as
 * Time.frameCount and MenuScript.level survives between tests, since LoadScene only empties the
 * object list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static GameManagerScript Manager => Engine.All<GameManagerScript>()[0];
    static GameObject Player => GameObject.Find("Player");
    /// <summary>
    /// Counts only spawned copies, because Build takes the nail template out of the scene list.
    /// </summary>
    static GameObject[] Nails => GameObject.scene.FindAll(o => o.name == "Nail").ToArray();
    static Rigidbody2D Body(GameObject o) => o.GetComponent<Rigidbody2D>();

    static void Load(int index)
    {
        SceneManager.builder = Program.Build;
        SceneManager.LoadScene(index);
        Program.Step("1");
    }

    [Theory]
    [InlineData("Space", 0, 1)]
    [InlineData("playLevel2", 2, 2)]
    [InlineData("playLevel3", 3, 3)]
    public void MenuStartsLevel(string input, int scene, int level)
    {
        Load(1);
        MenuScript.level = 0;
        Program.Step(input);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(level, MenuScript.level);
    }

    [Fact]
    public void QuitButtonEndsTheProgram()
    {
        Load(1);
        Assert.True(Program.Step("QuitGame"));
    }

    [Fact]
    public void TimerCountsDown()
    {
        Load(0);
        Program.Step("50");
        // Fifty frames at the fixed 0.02 s make one second; precision 2 rounds both values to two
        // decimal places before comparing them.
        Assert.Equal(19, float.Parse(Manager.TextObject.GetComponent<Text>().text), 2);
    }

    [Fact]
    public void TimerRunningOutRecoloursAndSpeedsUpNails()
    {
        Load(0);
        // The high lives count keeps the level running through all 1000 frames, which is 20
        // seconds; console output is captured to check exactly what gets printed.
        Manager.lives = 1000;
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Program.Step("1000");
        var colour = Manager.Background.GetComponent<SpriteRenderer>().color;
        Assert.NotEqual(default, colour);
        Assert.Equal(colour, Manager.Background2.GetComponent<SpriteRenderer>().color);
        Assert.Equal("1.2\n", output.ToString());
    }

    [Fact]
    public void NailsSpawn()
    {
        Load(0);
        // Load's frame plus four more gives no nail, and two further frames give one, placed at
        // the x of one of the three spawn points.
        Program.Step("4");
        Assert.Empty(Nails);
        Program.Step("2");
        var position = Assert.Single(Nails).transform.position;
        Assert.Contains(Manager.spawnPoints, p => p.position.x == position.x);
        Program.Step("150");
        Assert.Single(Nails);
    }

    [Fact]
    public void NoLivesLeftResetsGravityAndShowsTheMenu()
    {
        Load(0);
        var nails = Body(Manager.nails);
        nails.gravityScale = 2;
        Manager.lives = 0;
        Program.Step("1");
        Assert.Equal(1, nails.gravityScale);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void NailOnTheGroundCostsALife()
    {
        Load(0);
        // At x = 10 the player's width-1 box is 5 units from the nearest spawn point, too far to
        // touch a nail there.
        Player.transform.position.x = 10;
        Program.Step("100");
        Assert.Empty(Nails);
        Assert.Equal(2, Manager.lives);
    }

    [Fact]
    public void NailHitByPlayerFliesUpIntoTheZeppelinAndCostsNoLife()
    {
        Load(0);
        Program.Step("5");
        Player.transform.position.x = Nails[0].transform.position.x;
        Program.Step("70");
        // 10 is the upForce that Build gives the nail template.
        Assert.Equal(new(0, 10), Body(Nails[0]).velocity);
        Program.Step("50");
        Assert.Empty(Nails);
        Assert.Equal(3, Manager.lives);
    }

    [Fact]
    public void PlayerRuns()
    {
        Load(0);
        Program.Step("10 RightArrow");
        Assert.Equal(6, Body(Player).velocity.x);
        Assert.Equal(6, Player.GetComponent<Animator>().floats["Velocity"]);
    }

    [Fact]
    public void PlayerJumpsFromTheGroundOnly()
    {
        Load(0);
        Program.Step("UpArrow");
        Assert.Equal(8, Body(Player).velocity.y);
        Program.Step("20");
        // Step("20") released UpArrow, so this is a fresh key-down; a velocity below 8 shows that
        // no second jump was applied in the air.
        Program.Step("UpArrow");
        Assert.True(Body(Player).velocity.y < 8);
    }

    [Fact]
    public void PlayerDashes()
    {
        Load(0);
        Program.Step("11 DownArrow LeftArrow");
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new(-15, 0), Body(Player).velocity);
        Program.Step("5 LeftArrow");
        Assert.Equal(-6, Body(Player).velocity.x);
    }

    [Theory]
    [InlineData(Direction.Left, -1, 0)]
    [InlineData(Direction.Right, 1, 0)]
    [InlineData(Direction.Down, 0, -1)]
    [InlineData(Direction.Up, 0, 1)]
    public void BackgroundScrollsAndWraps(Direction dir, float x, float y)
    {
        Load(0);
        var scroller = Engine.All<ScrollingBackground>()[0];
        scroller.Dir = dir;
        var (a, b) = (scroller.sprites[0].transform, scroller.sprites[1].transform);
        (a.position, b.position) = (new(x * 19, y * 10.1f, 0), default);
        Program.Step("1");
        // For Left, a starts at x = -19 and should end at 19.98: one background width of 20 past b
        // at the origin, less one frame's 0.02.
        Assert.Equal(new(x * 0.02f - x * 20, y * 0.02f - y * 10, 0), a.position);
    }
}
