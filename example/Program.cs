// Plays Unity's part: builds each scene's objects, reads a frame a line from standard input, prints a status.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Layer indices; Stage shifts them into masks, so Ground 6 gives whatIsGround 1 &lt;&lt; 6 =
    /// 64 and Enemies 8 gives enemyLayers 256.
    /// </summary>
    const int Ground = 6, PlayerLayer = 7, Enemies = 8;

    public static void Main(string[] args)
    {
        // Builders must be registered before the first load: LoadScene only records the name, and
        // the scene is built at the end of the first Engine.Frame.
        Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Splash");
        Engine.Frame();
        // Runs until input ends or Application.Quit sets quitting; anything printed during a line,
        // such as a scene load, comes before that line's status.
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;) Console.WriteLine(Play(line));
    }

    /// <summary>One input line: `wait N`, `gizmos`, or a frame with these keys and Object.Method messages.</summary>
    public static string Play(string line)
    {
        // Repeated spaces give no empty words, so "Menu.Exit  right" is still two words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // "wait N" needs a count after it and runs N frames, but prints only one status after the
        // last of them.
        if (line.StartsWith("wait ")) for (int n = int.Parse(words[1]); n > 0; n--) Engine.Frame();
        else if (line == "gizmos") Engine.DrawGizmos();
        else
        {
            // A word without a dot is a key held for this one frame, because Frame clears
            // Input.keys; "Pause.Resume" is sent before the frame to every script on the active
            // object named Pause, and a missing or inactive name is skipped. An empty line still
            // runs one frame.
            foreach (string[] w in words.Select(w => w.Split('.')))
                if (w.Length == 1) Input.keys.Add(w[0]);
                else GameObject.Find(w[0])?.SendMessage(w[1]);
            Engine.Frame();
        }
        // Health and horcrux are static, so they are shown in every scene, menus included.
        string s = $"t={Time.time:0.00} {SceneManager.activeScene} timeScale={Time.timeScale} health={Health_Bar.health} horcrux={PlayerController.total_horcrux}";
        // Each later part is added only when some object in the scene holds that script.
        if (Find<score>() is score label) s += $" \"{label.GetComponent<Text>().text}\"";
        if (Find<PlayerController>() is PlayerController p)
            s += $" player={p.transform.position} {(p.transform.localScale.x > 0 ? "right" : "left")} shield={p.isShield}";
        if (Find<Moving_platform>() is Moving_platform m) s += $" platform={m.transform.position}";
        if (Find<Level2_Boss1>() is Level2_Boss1 b) s += $" boss={(b.isFlipped ? "right" : "left")}";
        if (Find<SplashScreen>() is SplashScreen splash) s += $" splash={splash.splashImage.canvasRenderer.GetAlpha():0.00}";
        return Find<Pause>() is Pause pause ? s + $" pausemenu={pause.PauseMenu.activeSelf}" : s;
    }

    /// <summary>
    /// Searches Engine.objects, inactive objects included, and returns the first match in creation
    /// order, or null when no object has one.
    /// </summary>
    public static T Find<T>() => Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static void Register()
    {
        // Builders run inside Engine.Frame after every old object has been removed, so each one
        // must create the whole scene from nothing.
        SceneManager.builders["Splash"] = () =>
        {
            SplashScreen splash = New("Splash").AddComponent<SplashScreen>();
            (splash.splashImage, splash.loadlevel) = (splash.gameObject.AddComponent<Image>(), "MainMenu");
        };
        foreach (string menu in new[] { "MainMenu", "Controllers", "GameOver" })
            SceneManager.builders[menu] = () => New("Menu").AddComponent<MainMenuController>().clickSound = Sound("Click");
        // Every level, the boss scenes included, gets the same Stage layout.
        foreach (string level in new[] { "Level1", "Level2", "Level3", "Level1_boss", "Level_2 Boss", "Level3_Boss" })
            SceneManager.builders[level] = Stage;
    }

    /// <summary>
    /// Objects are laid out along x: the player at 0, the enemies at 1.2, the boss at -2, hazards
    /// and the platform at 4 to 13, and the gates beyond.
    /// </summary>
    static void Stage()
    {
        New("HealthBar").AddComponent<Image>().gameObject.AddComponent<Health_Bar>();
        New("Score").AddComponent<Text>().gameObject.AddComponent<score>();
        Pause pause = New("Pause").AddComponent<Pause>();
        pause.PauseMenu = New("PauseMenu");
        pause.PauseMenu.SetActive(false);
        // The ground is 100 wide and centred at y = -1, so its top edge sits at y = -0.5, exactly
        // where the player's ground check point is placed below it.
        New("Ground", 0f, -1f, Ground, 100f);

        GameObject player = New("Player", 0f, 0f, PlayerLayer, 1f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        PlayerController pc = player.AddComponent<PlayerController>();
        // As Unity's serializer does, the private [SerializeField] fields are set.
        foreach (var (field, value) in new (string, object)[] { ("jumpForce", 250f),
            ("groundCheckPos", Child(player, 0f, -0.5f)), ("groundCheckRadius", 0.2f), ("whatIsGround", (LayerMask)(1 << Ground)) })
            typeof(PlayerController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pc, value);
        (pc.attackPoint, pc.enemyLayers, pc.attackSound) = (Child(player, 0.5f, 0f), 1 << Enemies, Sound("AttackSound"));

        // All three enemies share one spot: width 1 at x = 1.2 reaches back to x = 0.7, which is
        // 0.2 beyond the attack point at x = 0.5.
        New("Kaali", 1.2f, 0f, Enemies, 1f).AddComponent<EnemyAttack>();
        New("Gholum", 1.2f, 0f, Enemies, 1f).AddComponent<Gholum_controller>();
        New("Beast", 1.2f, 0f, Enemies, 1f).AddComponent<Boss_Helath>();
        // With no width the boss has no collider, so it gets no contact messages; its attack point
        // sits one unit to its left in local space and follows its turn.
        Level2_Boss1 boss = New("Boss", -2f).AddComponent<Level2_Boss1>();
        (boss.player, boss.attackPoint, boss.attackMask) = (player.transform, Child(boss.gameObject, -1f, 0f), 1 << PlayerLayer);
        (boss.sound, boss.axe_sound, boss.player_hurt) = (Sound("Block"), Sound("Axe"), Sound("Hurt"));

        // Trap and Rock stay on layer 0, so they count as neither ground nor enemies, and their
        // tags differ from their names.
        New("Trap", 4f, 0f, 0, 1f, "Traps");
        New("Rock", 7f, 0f, 0, 1f, "Rocks");
        Moving_platform platform = New("Platform", 10f, 0f, 0, 1f, "moving_platform").AddComponent<Moving_platform>();
        (platform.pos1, platform.pos2, platform.speed) = (New("Pos1", 10f).transform, New("Pos2", 13f).transform, 2f);
        platform.startPos = platform.pos2;
        // Each gate is a one-wide trigger, so a player overlapping it gets trigger messages rather
        // than collision ones.
        foreach (var (gate, x, y) in new[] { ("Level2", 16f, 0f), ("Level3", 18f, 0f), ("GameOver", 20f, 0f),
            ("Level2_boss_Entry", 22f, 0f), ("Level_1_Boss_Entry", -6f, 0f), ("Level3_Boss_Entry", -4f, 4f) })
            New(gate, x, y, 0, 1f).GetComponent<Collider2D>().isTrigger = true;
    }

    /// <summary>
    /// The tag defaults to the name; a width of 0 adds no collider, and any collider is always 1
    /// high.
    /// </summary>
    static GameObject New(string name, float x = 0f, float y = 0f, int layer = 0, float width = 0f, string tag = null)
    {
        var o = new GameObject(name) { tag = tag ?? name, layer = layer };
        o.transform.position = new Vector3(x, y);
        if (width > 0f) o.AddComponent<Collider2D>().size = new Vector2(width, 1f);
        return o;
    }

    /// <summary>
    /// The parent is set before localPosition, so the offset is read in the parent's frame and
    /// flips with its x scale and turn.
    /// </summary>
    static Transform Child(GameObject parent, float x, float y)
    {
        Transform t = New(parent.name + "Point").transform;
        t.parent = parent.transform;
        t.localPosition = new Vector3(x, y);
        return t;
    }

    /// <summary>
    /// Each sound has its own object, and AudioSource.Play prints that object's name with a running
    /// count.
    /// </summary>
    static AudioSource Sound(string name) => New(name).AddComponent<AudioSource>();
}
