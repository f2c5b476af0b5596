// The player's side for the tests: a fresh prefs file, the scripts' statics put back, a scene started through the
// example, commands typed as a player would, and what the screen and the prefs hold.
using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's side for the tests. Every helper reads and drives the one scene that the last Start
/// loaded.
/// </summary>
static class P
{
    /// <summary>
    /// Start replaces this with the scene's load output, and each Do appends to it. Tests match
    /// load-time lines (such as "shown: ...") against it.
    /// </summary>
    public static string Log = "";

    // Starts scene `scene` for a player whose prefs are "key=value" pairs ("" = a new player); Random seeded.
    public static string Start(int scene, string prefs = "", Action setup = null, int seed = 7)
    {
        // The scripts' statics outlive a scene, so a test would otherwise start with the last
        // test's team, gear, health and wave.
        MenuScript.curGameMode = 0;
        MenuScript.curClassicLevel = 1;
        MenuScript.curUWLevel = 1;
        MenuScript.highestArenaLevel = 0;
        MenuScript.playerLevel = 1;
        MenuScript.isUndead = MenuScript.gemDoubler = MenuScript.goldDoubler = false;
        MenuScript.Team = new int[8];
        GameScript.Gear = new int[20];
        GameScript.uLevel = new int[20];
        GameScript.health = GameScript.maxHealth = 10;
        GameScript.exp = GameScript.totalexp = GameScript.acquiredRing = GameScript.curBar = 0;
        GameScript.environment = GameScript.enemiesDefeated = GameScript.chests = GameScript.hitt = 0;
        GameScript.win = false;
        GameScript.eLevel = 1;
        TimeScript.time = CoinManager.coins = 0;
        GameScript.ring = 99;
        ManaScript.mana = ManaScript.bonusMana = 0;
        ManaScript.w = 0.5f;
        SpawnScript.wave = 0;
        // Runs after the reset and before the load, so what it sets is what the scene reads at
        // load.
        setup?.Invoke();
        // Each start gets its own prefs file, so no test sees another's saved values.
        string path = Path.Combine(Path.GetTempPath(), "pk-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllLines(path, prefs.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        // Seeded before the load and again after it. The battle's draws then do not depend on how
        // many the load used.
        UnityEngine.Random.seed = seed;
        Log = Game.Start(scene, path);
        UnityEngine.Random.seed = seed;
        return Log;
    }

    // A returning player (the tutorial done) on the menu, its buttons shown.
    public static void Menu(string prefs = "")
    {
        Start(0, "fT=4 hCL=5 " + prefs);
        Do("wait 1.2");
    }

    // A returning player's classic battle at `level`, started with the saved team.
    public static void Battle(string prefs = "t0=1 uL1=1", int level = 3, int mode = 0, bool start = true)
    {
        // Both level fields are set, so the same level starts in either mode.
        Start(1, "fT=4 hCL=" + level + " hUWL=" + level + " " + prefs,
            () => { MenuScript.curGameMode = mode; MenuScript.curClassicLevel = MenuScript.curUWLevel = level; });
        if (start) Do("tap bStart; wait 2");
    }

    // A copy of `original` at x in the lane at height `lane`, turned as the spawner turns the enemies.
    public static GameObject Put(UnityEngine.Object original, float x, float lane = 0) =>
        (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(x, lane, lane), Quaternion.Euler(0, 180, 180));

    // Commands split by ';' ("tap bPlay; wait 1"); returns what they changed on screen.
    public static string Do(string commands)
    {
        // Commands that changed nothing are dropped, so the result has no blank lines.
        string said = string.Join("\n", commands.Split(';').Select(c => Game.Do(c.Trim())).Where(s => s.Length > 0));
        Log += "\n" + said;
        return said;
    }

    // Runs until `done` holds (frames of 0.1 s), at most `seconds`; returns whether it held.
    public static bool Until(Func<bool> done, float seconds)
    {
        // About seconds / 0.1 frames. The check after the loop counts the last frame.
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (done()) return true;
            Do("wait 0.1");
        }
        return done();
    }

    // Summons the team's first `units` units in turn (keys 1-4, lanes B, N, M) until the victory shows.
    public static bool Fight(int units, float seconds = 300)
    {
        // One round a second. Units cycle 1..units, lanes cycle B, N, M on their own; with two
        // units: 1B, 2N, 1M, 2B.
        for (int i = 0; i < seconds && !Shown("victory"); i++)
            Do("key " + (1 + i % units) + "; key " + "BNM"[i % 3] + "; wait 1");
        return Shown("victory");
    }

    /// <summary>
    /// The active object wins, else an inactive one of that name, so texts can be read while
    /// hidden.
    /// </summary>
    public static GameObject Obj(string name) =>
        Host.Objects.FirstOrDefault(g => g.name == name && g.active) ?? Host.Objects.FirstOrDefault(g => g.name == name);

    public static string Text(string name) => Obj(name)?.GetComponent<TextMesh>()?.text;
    public static bool Shown(string name) => Host.Objects.Any(g => g.name == name && g.active);
    public static int Count(string name) => Host.Objects.Count(g => g.name == name && g.active);
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static Vector3 Camera => UnityEngine.Camera.main.transform.position;
    /// <summary>
    /// Every script reached this way sits on the "Main Camera" object.
    /// </summary>
    public static T Script<T>() where T : Component => (T)GameObject.Find("Main Camera").GetComponent(typeof(T));
    /// <summary>
    /// Throws when the text is not a number, such as the Arena's "-".
    /// </summary>
    public static int EnemyHP => int.Parse(Text("txtEnemyHP"));

    /// <summary>
    /// Fails with every error the host logged. Called at the end, after the scene has run.
    /// </summary>
    public static void Clean() => Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors.Select(e => e.ToString())));
}
