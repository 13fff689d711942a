/*
 * Drives the game through Program.Play just as the example host does and checks scene changes,
 * positions, health and printed lines. Load resets the shared statics, queues a scene and runs two
 * frames: the first builds the scene at its end, and the second runs Start on the new scripts.
 * Every test begins with Load, and because the engine, scene manager and game counters are all
 * static, the tests cannot run in parallel. Timings follow from the fixed 0.02 s frame.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// The static constructor fills the scene builders once, before any test runs.
    /// </summary>
    static GameTests() => Register();

    static void Load(string scene)
    {
        (score.count, PlayerController.total_horcrux, Time.timeScale, Time.captureDeltaTime) = (0, 0, 1f, 0.02f);
        SceneManager.LoadScene(scene);
        Run("wait 2");
    }

    // Plays input lines as the example does; returns what the game printed.
    static string Run(params string[] lines)
    {
        var printed = new StringWriter();
        // Output is redirected again on every Run, so the result holds only this batch's output;
        // the status lines that Play returns are dropped.
        Console.SetOut(printed);
        Array.ForEach(lines, line => Play(line));
        return printed.ToString();
    }

    static string Scene => SceneManager.activeScene;
    static Transform Player => GameObject.Find("Player").transform;
    static Vector3 At(string name) => GameObject.Find(name).transform.position;
    /// <summary>
    /// One empty frame after the move lets physics update contacts at the new spot.
    /// </summary>
    static string Stand(Vector3 at)
    {
        Player.position = at;
        return Run("");
    }

    [Fact]
    public void SplashFadesInAndOutThenLoadsAtFiveSeconds()
    {
        Load("Splash");
        CanvasRenderer image = Find<SplashScreen>().splashImage.canvasRenderer;
        // With Load's two frames this makes 76 frames (1.52 s); 170 more make 4.92 s, and 6 more
        // make 5.04 s, just past five seconds.
        Run("wait 74");
        Assert.Equal(1f, image.GetAlpha(), 2);
        Run("wait 170");
        Assert.Equal(("Splash", 0.04), (Scene, Math.Round(image.GetAlpha(), 2)));
        Run("wait 6");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndClick()
    {
        Load("MainMenu");
        // The count stays at #1 because every load builds a fresh Click object; Controls and Exit
        // load without a click.
        Assert.Equal("scene Controllers loaded\n", Run("Menu.Controls"));
        Assert.Equal("scene MainMenu loaded\n", Run("Menu.Exit"));
        Assert.Equal("sound Click #1\nscene MainMenu loaded\n", Run("Menu.MainMenu"));
        Assert.Equal("sound Click #1\nscene Level1 loaded\n", Run("Menu.StartGame"));
        Load("GameOver");
        Assert.Equal("sound Click #1\nApplication.Quit\n", Run("Menu.QuitGame"));
        Assert.True(Application.quitting);
        // Reset because the flag would otherwise stop the example loop and would stay set for
        // later tests.
        Application.quitting = false;
    }

    [Fact]
    public void EscapeStopsTimeAndShowsThePauseMenuUntilEscapeOrResume()
    {
        Load("Level1");
        GameObject menu = Find<Pause>().PauseMenu;
        Run("escape", "right");
        // A timeScale of 0 makes deltaTime 0, so the platform stays at its 10.04 from Load's two
        // frames and the right key moves nothing.
        Assert.Equal((0f, true, 0f, 10.04f), (Time.timeScale, menu.activeSelf, Player.position.x, At("Platform").x));
        Run("escape");
        Assert.Equal((1f, false), (Time.timeScale, menu.activeSelf));
        Run("escape", "Pause.Resume");
        Assert.Equal((1f, false), (Time.timeScale, menu.activeSelf));
        // StartGame is sent to the Menu object built by Exit's load, and the final empty line runs
        // Level1's first frame.
        Run("escape", "Pause.Exit", "Menu.StartGame", "");
        Assert.Equal(("Level1", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void PlatformMovesAtItsSpeedAndTurnsAtBothEnds()
    {
        Load("Level1");
        // At speed 2 a frame moves 0.04: 50 frames go from 10.04 to 12.04; the next 50 reach 13
        // and turn back 1.04 to 11.96; then 75 frames (3.0) reach 10 and turn back 1.04 to 11.04.
        foreach (var (frames, x) in new[] { (0, 10.04f), (50, 12.04f), (50, 11.96f), (75, 11.04f) })
        {
            Run("wait " + frames);
            Assert.Equal(x, At("Platform").x, 2);
        }
        Assert.Contains("gizmo line (10, 0) (13, 0)", Run("gizmos"));
    }

    [Fact]
    public void ArrowsRunAndTurnThePlayerAndSpaceJumpsOnlyFromTheGround()
    {
        Load("Level1");
        Run("right");
        Assert.Equal((0.2, 1f), (Math.Round(Player.position.x, 3), Player.localScale.x));
        Run("left", "left");
        Assert.Equal((-0.2, -1f), (Math.Round(Player.position.x, 3), Player.localScale.x));
        Run("space", "wait 10", "space");
        // A velocity of 5 is jumpForce 250 times fixedDeltaTime 0.02; it stays 5 because there is
        // no gravity, and the second space adds nothing because the player is off the ground.
        Assert.Equal((5f, 1.2), (Player.GetComponent<Rigidbody2D>().velocity.y, Math.Round(Player.position.y, 3)));
    }

    [Fact]
    public void AttackKillsAGholumAtOnceAndAKaaliAndABeastAtTheThirdHitAndTheScoreLabelCountsKills()
    {
        Load("Level1");
        Text label = Find<score>().GetComponent<Text>();
        Run("w", "");
        Assert.Equal((null, "Score 1"), (GameObject.Find("Gholum"), label.text));
        Run("w", "");
        Assert.True(GameObject.Find("Kaali") && GameObject.Find("Beast"));
        Run("w", "");
        Assert.Equal((null, null, "Score 2", 1), (GameObject.Find("Kaali"), GameObject.Find("Beast"), label.text, PlayerController.total_horcrux));
        Assert.Equal("sound AttackSound #1\n", Run("Player.AttackSound"));
        Assert.Contains("gizmo circle (0.5, 0) r=0.5", Run("gizmos"));
        Time.captureDeltaTime = 0.01f;
        Assert.Equal("Player triggers Attack\n", Run("", "w", "", ""));
    }

    [Fact]
    public void TrapDrainsHealthUntilThePlayerLeavesARockGoesASecondAfterItIsHitAndThePlatformCarriesThePlayer()
    {
        Load("Level1");
        Stand(At("Trap"));
        Run("wait 9");
        Assert.Equal("Player triggers Rock\n", Stand(At("Rock")));
        Run("wait 48");
        Assert.Equal((90f, true), (Health_Bar.health, GameObject.Find("Rock")));
        Run("wait 2");
        Assert.Null(GameObject.Find("Rock"));
        // The offset of 0.9 keeps the two one-wide boxes overlapping, so the player touches the
        // platform.
        Stand(At("Platform") - new Vector3(0.9f, 0f));
        Vector3 gap = Player.position - At("Platform");
        Run("wait 20");
        // Vector3 == allows a 1e-5 tolerance, so float drift over 20 frames still matches.
        Assert.True(Player.parent == GameObject.Find("Platform").transform && Player.position - At("Platform") == gap);
        Run("left");
        Assert.Null(Player.parent);
    }

    [Fact]
    public void DeathPlaysAndGameOverLoadsTwoSecondsLater()
    {
        Load("Level1");
        Health_Bar.health = 0f;
        Assert.Equal("Player is Dead\nPlayer plays Death\n", Run("", ""));
        // Two frames plus 97 is 99 frames, just under two seconds, so the scene is still Level1;
        // two more frames pass two seconds.
        Run("wait 97");
        Assert.Equal("Level1", Scene);
        Run("wait 2");
        Assert.Equal("GameOver", Scene);
    }

    [Fact]
    public void GatesLoadTheirScenesAndLevelGatesOnlyWithTheirExactHorcruxCount()
    {
        foreach (var (gate, need) in new[] { ("Level2", 1), ("Level3", 2), ("GameOver", 3) })
        {
            Load("Level1");
            // Between tries the player steps back to the origin, so the gate's overlap ends and
            // the next visit begins a new contact; only the last, exact count loads the scene.
            foreach (int count in new[] { need - 1, need + 1, need })
            {
                Assert.Equal("Level1", Scene);
                PlayerController.total_horcrux = count;
                Stand(new Vector3());
                Stand(At(gate));
            }
            Assert.Equal(gate, Scene);
        }
        foreach (var (gate, scene) in new[] { ("Level_1_Boss_Entry", "Level1_boss"), ("Level2_boss_Entry", "Level_2 Boss"), ("Level3_Boss_Entry", "Level3_Boss") })
        {
            Load("Level1");
            Stand(At(gate));
            Assert.Equal(scene, Scene);
        }
        Assert.Equal("scene MainMenu loaded\n", Run("Player.Exit"));
    }

    [Fact]
    public void BossTurnsOncePerCrossingItsAxeHurtsOnlyAnUnshieldedPlayerAndTheHealthBarShowsIt()
    {
        // Zeroed before Load to show that Health_Bar.Start refills health.
        Health_Bar.health = 0f;
        Load("Level1");
        Image bar = Find<Health_Bar>().GetComponent<Image>();
        Assert.Equal((100f, 1f), (Health_Bar.health, bar.fillAmount));
        Level2_Boss1 boss = Find<Level2_Boss1>();
        // Before the boss has turned toward the player, its attack prints nothing.
        Assert.Equal("", Run("Boss.Attack"));
        Run("Boss.LookAtPlayer", "Boss.LookAtPlayer");
        Assert.Equal((true, -1f), (boss.isFlipped, boss.transform.right.x));
        Assert.Equal("hello\nsound Hurt #1\n", Run("Boss.Attack"));
        Assert.Equal("Player plays Shield\nhello\nsound Block #1\nsound Axe #1\n", Run("q mouse0", "", "Boss.Attack", "Boss.Axe_Sound"));
        Assert.Equal((80f, 0.8f), (Health_Bar.health, bar.fillAmount));
        Assert.Equal("hello\nsound Hurt #2\n", Run("e", "Boss.Attack"));
        Stand(new Vector3(-4f, 0f));
        Run("Boss.LookAtPlayer", "Boss.LookAtPlayer");
        Assert.Equal((false, 1f), (boss.isFlipped, boss.transform.right.x));
    }
}
