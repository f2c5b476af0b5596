// The battle scene (GameScript, SpawnScript, ManaScript, TimeScript), played through the example.
using System.Linq;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

public class BattleScene
{
    /// <summary>
    /// True while any active object carries an EnemyScript or an EnemyRanged; the win test uses it
    /// to check that the field is empty once victory shows.
    /// </summary>
    static bool EnemiesOnField => Host.Objects.Any(g => g.active && (g.GetComponent<EnemyScript>() != null || g.GetComponent<EnemyRanged>() != null));

    /// <summary>
    /// Plays the tutorial from a fresh start through its four battles. fT is expected to read 1, 2,
    /// 3 and then 4 after each finished battle, and the last battle leaves hCL at 5 and goes back
    /// to scene 0 with the spell book button shown.
    /// </summary>
    [Fact]
    public void TutorialTeachesFourBattlesThenMenu()
    {
        P.Start(0);
        P.Do("wait 2; tap talk; wait 3; tap talk; wait 3; tap talk");
        Assert.Equal("Unlocked Warrior Unit!", P.Text("txtUnlockUnit"));
        P.Do("wait 1.5; tap unlockUnit; wait 3");
        Assert.StartsWith("Your goal is to get units across", P.Text("txtTalk"));
        P.Do("tap talk; wait 1");
        Assert.Equal("Select Unit!", P.Text("txtInstruction"));
        // At this point only the first unit is in the team, and the second slot stays empty (0).
        Assert.Equal(new[] { 1, 0 }, MenuScript.Team.Take(2));
        P.Do("wait 2; key 1");
        Assert.Equal("Select a Lane!", P.Text("txtInstruction"));
        Assert.True(P.Fight(1));
        P.Do("wait 2");
        Assert.Equal("Unlocked Archer Unit!", P.Text("txtUnlockUnit"));
        P.Do("tap unlockUnit; wait 3");
        Assert.Equal(1, P.Pref("fT"));
        Assert.Equal("Level 1 Complete!", P.Text("txtLevelComplete"));
        // After the first tutorial battle only box1 is offered, so the only way is on.
        Assert.False(P.Shown("box0") || P.Shown("box2"));

        P.Do("tap box1; wait 2");
        Assert.Equal("Great job, adventurer!", P.Text("txtTalk"));
        // The second tutorial battle shows enemy HP 50, up from the 20 that the menu test expects
        // for the first.
        Assert.Equal("50", P.Text("txtEnemyHP"));
        P.Do("tap talk; wait 3; tap talk; wait 3; tap talk; wait 5");
        Assert.Equal("Boost Your Mana!", P.Text("txtInstruction"));
        Assert.True(P.Fight(2));
        P.Do("wait 2");
        Assert.Equal("Unlocked Rogue Unit!", P.Text("txtUnlockUnit"));
        P.Do("tap unlockUnit; wait 3; tap box1; wait 3");
        Assert.Equal(2, P.Pref("fT"));
        Assert.Equal("It looks like you're getting the\nhang of it, adventurer!", P.Text("txtTalk"));
        P.Do("tap talk; wait 3");
        Assert.Equal("Each unit has a Mana Cost, which\nis also the damage they do to the\nenemy HP.", P.Text("txtTalk"));
        P.Do("tap talk; wait 3; tap talk; wait 3; tap talk; wait 1");
        Assert.True(P.Fight(3));
        P.Do("wait 2");
        Assert.Equal("Unlocked Wizard Unit!", P.Text("txtUnlockUnit"));
        P.Do("tap unlockUnit; wait 3; tap box1; wait 1");

        Assert.Equal(3, P.Pref("fT"));
        Assert.True(P.Shown("propMana"));
        // By the fourth battle each of the four unlocked units has taken a team slot, in unlock
        // order.
        Assert.Equal(new[] { 1, 2, 3, 4 }, MenuScript.Team.Take(4));
        Assert.True(P.Fight(4));
        P.Do("wait 5");
        Assert.StartsWith("Looks like you have a lot of gold!", P.Text("txtTalk"));
        P.Do("tap talk; wait 3");
        Assert.Equal(4, P.Pref("fT"));
        Assert.Equal(5, P.Pref("hCL"));
        // box1 is gone after the last tutorial battle, which leaves box2 to lead back to the menu.
        Assert.False(P.Shown("box1"));
        P.Do("tap box2; wait 2");
        Assert.Equal(0, Host.LoadedLevel);
        Assert.True(P.Shown("bSpell"));
        P.Clean();
    }

    /// <summary>
    /// Sets up a level-7 classic battle without starting it, then mode 1 and mode 2. Each mode
    /// loads its own background clone (bg7 for mode 1, bg8 for the arena), and the arena shows
    /// neither a level number nor enemy HP.
    /// </summary>
    [Fact]
    public void LevelSetUpByMode()
    {
        P.Battle("t0=1 t1=3 uL1=1 uL3=1 r3=1", level: 7, start: false);
        Assert.Equal("Level: 7", P.Text("txtLevel"));
        Assert.Equal("100", P.Text("txtEnemyHP"));
        // Exactly one background is cloned for the battle.
        Assert.Single(Host.Objects, g => g.name.StartsWith("bg") && g.name.EndsWith("(Clone)"));
        Assert.Equal(new[] { 1, 3, 0 }, MenuScript.Team.Take(3));
        Assert.Equal(10, ManaScript.bonusMana);
        // The test accepts either 99 or a ring numbered below 7 whose r preference is 0, so with
        // r3=1 set, an offer of ring 3 would fail the check.
        Assert.True(GameScript.ring == 99 || GameScript.ring < 7 && P.Pref("r" + GameScript.ring) == 0);
        // The chest count may be anything from 0 to 3.
        Assert.InRange(P.Count("chest(Clone)"), 0, 3);
        Assert.True(P.Shown("bStart") && P.Shown("bUnits"));

        P.Battle(level: 4, mode: 1, start: false);
        Assert.Equal("Level: 4", P.Text("txtLevel"));
        Assert.NotNull(GameObject.Find("bg7(Clone)"));

        P.Battle(mode: 2, start: false);
        Assert.Equal("Arena Mode!", P.Text("txtLevel"));
        Assert.Equal("-", P.Text("txtEnemyHP"));
        Assert.NotNull(GameObject.Find("bg8(Clone)"));
        P.Clean();
    }

    /// <summary>
    /// With units 1 to 4 unlocked and only unit 1 in the team, adds and removes members, then
    /// checks that starting the battle writes the team to t0, t1 and t2.
    /// </summary>
    [Fact]
    public void TeamAddsAndTakesUnitsAndSavesIt()
    {
        P.Battle("t0=1 uL1=1 uL2=1 uL3=1", start: false);
        P.Do("tap bUnits; wait 0.5");
        // Only filled slots show, so with one member t0 is shown and t1 is not.
        Assert.True(P.Shown("teamOrganize") && P.Shown("t0"));
        Assert.False(P.Shown("t1"));
        P.Do("tap b2; tap b1");
        // b2 adds unit 3 and b1 adds unit 2, each into the first empty slot, so [1, 0] becomes [1,
        // 3, 2, 0].
        Assert.Equal(new[] { 1, 3, 2, 0 }, MenuScript.Team.Take(4));
        // A unit already in the team has its button covered (bb1). So does b5, whose unit has no
        // uL preference set.
        Assert.Contains("covered by bb1", P.Do("tap b1"));
        Assert.Contains("covered by bb5", P.Do("tap b5"));
        P.Do("tap t0; wait 0.1");
        // Removing slot 0 moves the rest up, so [1, 3, 2, 0] becomes [3, 2, 0], and t2 is hidden
        // again.
        Assert.Equal(new[] { 3, 2, 0 }, MenuScript.Team.Take(3));
        Assert.False(P.Shown("t2"));
        P.Do("tap bStart; wait 1");
        Assert.Equal(3, P.Pref("t0"));
        Assert.Equal(2, P.Pref("t1"));
        Assert.Equal(0, P.Pref("t2"));
        P.Clean();
    }

    /// <summary>
    /// With items i1, i2 and i3 held, starting uses them all up and the battle begins with health
    /// 20 and mana between 10 and 14. With an empty team the start is refused, and txtCant stays up
    /// until ss is tapped.
    /// </summary>
    [Fact]
    public void StartBeginsBattleWithItemsOrSaysTeamIsEmpty()
    {
        P.Battle("t0=1 uL1=1 i1=2 i2=1 i3=1", start: false);
        // bonusATK already reads 1.1, to three decimal places, before start is tapped.
        Assert.Equal(1.1f, GameScript.bonusATK, 3);
        P.Do("tap bStart; wait 2");
        Assert.True(P.Shown("propMana") && P.Shown("timer") && P.Shown("spawner") && P.Shown("bPause"));
        Assert.False(P.Shown("bStart"));
        Assert.Equal("20", P.Text("txtHealth"));
        Assert.InRange(ManaScript.mana, 10, 14);
        // Every item count is back to 0 once the battle starts, including the two held of i1.
        Assert.Equal(0, P.Pref("i1") + P.Pref("i2") + P.Pref("i3"));
        Assert.Equal(1, P.Pref("t0"));

        // With no t0 preference the team is empty, so the start button stays and the spawner never
        // appears.
        P.Battle("uL1=1", start: false);
        P.Do("tap bStart; wait 1");
        Assert.True(P.Shown("txtCant") && P.Shown("bStart"));
        Assert.False(P.Shown("spawner"));
        P.Do("tap ss");
        Assert.False(P.Shown("txtCant"));
        P.Clean();
    }

    /// <summary>
    /// Waits for 16 mana so that both summons below can be paid in one go: unit 1 for 5 and unit 2
    /// for 10. That takes mana down by exactly 15, as long as none comes in between the taps.
    /// </summary>
    [Fact]
    public void SummonChoosesUnitAndLanePayingMana()
    {
        P.Battle("t0=1 t1=2 t2=3 t3=4 t4=5 uL1=1 uL2=1 uL3=1 uL4=1 uL5=1");
        P.Until(() => ManaScript.mana >= 16, 10);
        P.Do("tap icon1");
        Assert.True(P.Shown("laneMenu"));
        int mana = ManaScript.mana;
        P.Do("tap lane0");
        Assert.Equal(mana - 5, ManaScript.mana);
        // Vector3's == allows a tolerance of 1e-5, so slight float drift in the spawn position
        // still passes.
        Assert.True(new Vector3(-9, 2, 2) == GameObject.Find("U1").transform.position);
        // Keys work like the taps: 2 picks the unit and M picks a lane, here the one whose units
        // spawn at y = -2.
        P.Do("key 2; key M");
        Assert.Equal(-2, GameObject.Find("U2").transform.position.y, 1);
        Assert.Equal(mana - 15, ManaScript.mana);
        P.Do("key 4");
        Assert.False(P.Shown("laneMenu"));
        // bShift swaps the visible icons so that icon5 comes in and icon1 goes; pressing 5
        // afterwards brings icon1 back.
        P.Do("tap bShift");
        Assert.True(P.Shown("icon5"));
        Assert.False(P.Shown("icon1"));
        P.Do("key 5");
        Assert.True(P.Shown("icon1"));
        P.Clean();
    }

    /// <summary>
    /// Each boost costs its shown price and then doubles it. At 50 mana the first boost takes 10
    /// (leaving 40, or 41 if a point came in) and shows Boost:20; the second takes 20 and shows
    /// Boost:40. Meanwhile w falls from 0.45 to 0.40.
    /// </summary>
    [Fact]
    public void ManaBoostDoublesPriceAndSpeedsMana()
    {
        P.Battle();
        ManaScript.mana = 50;
        P.Do("tap propMana");
        Assert.Equal("Boost:20", P.Text("txtBoost"));
        Assert.InRange(ManaScript.mana, 40, 41);
        Assert.Equal(0.45f, ManaScript.w, 3);
        P.Do("wait 0.5; key BackQuote");
        Assert.Equal("Boost:40", P.Text("txtBoost"));
        Assert.InRange(ManaScript.mana, 20, 23);
        Assert.Equal(0.4f, ManaScript.w, 3);
        P.Clean();
    }

    /// <summary>
    /// Summons six different units across the lanes with 500 mana and checks each unit's special
    /// move on tap. It then waits up to 25 seconds for every kind of shot to be logged.
    /// </summary>
    [Fact]
    public void CombatUnitsAndEnemiesFightTheirWay()
    {
        P.Battle("t0=2 t1=4 t2=17 t3=19 t4=11 t5=10 uL2=1 uL4=1 uL17=1 uL19=1 uL11=1 uL10=1 g11=1", level: 1);
        ManaScript.mana = 500;
        P.Do("key 3; key N; key 4; key M; key 5; key 1; key B; wait 2");
        Assert.Contains("shown: P1, UT", P.Do("tap U17"));
        Assert.Contains("shown: shout", P.Do("tap U19"));
        // U19S is a name CastleScript would read as unit 19: Substring(1) gives "19S", and
        // TrimEnd('S') leaves "19".
        Assert.NotNull(GameObject.Find("U19S"));
        float z = GameObject.Find("U11").transform.position.z;
        Assert.Contains("shown: dust", P.Do("tap U11"));
        // The dust move changes U11's depth (z).
        Assert.NotEqual(z, GameObject.Find("U11").transform.position.z);
        P.Do("key 2; key N; key 5; key 1; key B; key 1; key N; key 1; key M; key 2; key B; key 2; key N; key 2; key M");
        string[] shots = { "arrow", "fireball", "shurikenUp", "USkeleton" };
        // Each shot name must appear as a whole word in a shown list, so shurikenUp does not match
        // plain shuriken. The whole log becomes the failure message.
        Assert.True(P.Until(() => shots.All(shot => Regex.IsMatch(P.Log, @"shown: (.*, )?" + shot + @"\b")), 25), P.Log);
        Assert.True(GameScript.enemiesDefeated > 0);
        // Expects at least 10 exp for each defeated enemy.
        Assert.True(GameScript.exp >= 10 * GameScript.enemiesDefeated);
        // Dropped coins show as "C x" followed by a count.
        Assert.Matches(@"shown: .*\bC x\d+", P.Log);
        P.Clean();
    }

    /// <summary>
    /// Sends three unit-1 summons down three lanes with 100 mana, then waits for the enemy castle
    /// and the player's castle to lose their first points.
    /// </summary>
    [Fact]
    public void CastlesTakeUnitCostAndOneHp()
    {
        P.Battle();
        ManaScript.mana = 100;
        P.Do("key 1; key B; key 1; key N; key 1; key M");
        Assert.True(P.Until(() => P.EnemyHP < 100, 40));
        // CastleScript reads 1 from the name U1 and deals GetUnitCost(1), which is 5 (the price
        // the summon test pays), so enemy HP falls from 100 to 95.
        Assert.Equal(95, P.EnemyHP);
        Assert.True(P.Until(() => GameScript.health < 10, 60));
        // One enemy getting through takes exactly 1 from health, which goes from 10 to 9.
        Assert.Equal(9, GameScript.health);
        Assert.Equal("9", P.Text("txtHealth"));
        P.Clean();
    }

    /// <summary>
    /// A level-3 win with unit 13. It expects one gem (2 to 3), gold of 100 plus the bonus plus 3
    /// per defeated enemy, hCL raised to 4, s7 raised from 4 to 5, and all three boxes shown, with
    /// box1 opening level 4.
    /// </summary>
    [Fact]
    public void WinShowsResultsRewardsAndUnlocksNextLevel()
    {
        P.Battle("t0=13 uL13=1 c=100 gem=2 s7=4 s6=0");
        ManaScript.mana = 300;
        P.Do("key 1; key B; key 1; key N");
        Assert.True(P.Until(() => P.Shown("victory"), 60));
        Assert.Equal("0", P.Text("txtEnemyHP"));
        // Victory leaves no active enemy on the field.
        Assert.False(EnemiesOnField);
        P.Do("wait 2");
        Assert.Equal(3, P.Pref("gem"));
        P.Do("tap gBack; wait 3");
        Assert.Equal("Level 3 Complete!", P.Text("txtLevelComplete"));
        Assert.StartsWith("Enemies defeated: ", P.Text("txt0"));
        // No damage is taken, so health reads 100%, and txtPerfect is expected as well.
        Assert.Equal("Health Remaining: 100%", P.Text("txt1"));
        Assert.Matches(@"^Time: \d+s$", P.Text("txt2"));
        Assert.Equal("Total EXP Gained: " + GameScript.exp, P.Text("txt3"));
        // GetBonusGold is read from the live GameScript, so the expected text follows whatever
        // bonus this run earned.
        int bonus = P.Script<GameScript>().GetBonusGold();
        Assert.Equal("Bonus Gold: " + bonus, P.Text("txt4"));
        Assert.Equal(100 + bonus + 3 * GameScript.enemiesDefeated, P.Pref("c"));
        Assert.True(P.Shown("txtPerfect"));
        Assert.Equal(4, P.Pref("hCL"));
        Assert.Equal(5, P.Pref("s7"));
        Assert.True(P.Shown("box0") && P.Shown("box1") && P.Shown("box2"));
        P.Do("tap box1; wait 1");
        Assert.Equal("Level: 4", P.Text("txtLevel"));
        P.Clean();
    }

    /// <summary>
    /// At health 1 the first enemy to reach the castle loses the battle, and box0 restarts it. In
    /// arena mode the loss reports the waves survived and stores that same count in hAL.
    /// </summary>
    [Fact]
    public void LoseShowsGameOverAndArenaWaves()
    {
        P.Battle();
        GameScript.health = 1;
        Assert.True(P.Until(() => P.Shown("txtGameOver"), 60));
        Assert.Equal("0", P.Text("txtHealth"));
        Assert.True(P.Shown("defeated") && P.Shown("box0") && P.Shown("box2"));
        P.Do("tap box0; wait 0.5");
        Assert.True(P.Shown("bStart"));
        Assert.False(P.Shown("txtGameOver"));

        P.Battle(mode: 2);
        GameScript.health = 1;
        Assert.True(P.Until(() => P.Shown("box2"), 80));
        Assert.Equal("Waves Survived " + SpawnScript.wave, P.Text("txt1"));
        Assert.Equal(SpawnScript.wave, P.Pref("hAL"));
        // box2 leaves for scene 0.
        P.Do("tap box2; wait 0.5");
        Assert.Equal(0, Host.LoadedLevel);
        P.Clean();
    }

    /// <summary>
    /// Pausing sets Time.timeScale to 0, so TimeScript.time does not move over three seconds. box1
    /// resumes at scale 1, and Escape pauses again.
    /// </summary>
    [Fact]
    public void PauseFreezesAndResumes()
    {
        P.Battle();
        P.Do("tap bPause; wait 0.5");
        Assert.Equal("Paused", P.Text("txtLevelComplete"));
        Assert.Equal("Resume", P.Text("txtLevelNext"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(P.Shown("box1") && P.Shown("box0") && P.Shown("box2"));
        int time = TimeScript.time;
        P.Do("wait 3");
        Assert.Equal(time, TimeScript.time);
        P.Do("tap box1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(P.Shown("box1"));
        P.Do("wait 3; key Escape; wait 0.5");
        Assert.Equal(0, Time.timeScale);
        P.Clean();
    }

    /// <summary>
    /// Arena waves count up by themselves within 25 seconds; health 1000 keeps the battle from
    /// ending meanwhile. Moving wave to 9 and waiting for 10 shows gotT, and the Wave: 10 text
    /// follows within a second.
    /// </summary>
    [Fact]
    public void ArenaWavesOfSevenWithTrophies()
    {
        P.Battle(mode: 2);
        GameScript.health = 1000;
        Assert.Equal("Wave: 1", P.Text("txtWave"));
        Assert.True(P.Until(() => SpawnScript.wave == 2, 25));
        Assert.Contains("Wave: 2", P.Log);
        SpawnScript.wave = 9;
        Assert.True(P.Until(() => SpawnScript.wave == 10, 25));
        Assert.True(P.Shown("gotT"));
        P.Do("wait 1");
        Assert.Equal("Wave: 10", P.Text("txtWave"));
        P.Clean();
    }

    /// <summary>
    /// The item i4 is used up at the start, and the dragon's shadow appears between 20 and 82
    /// seconds in. After ten unit-13 summons with ample health and mana, s4 and drag1 are both
    /// expected to reach 1.
    /// </summary>
    [Fact]
    public void DragonBoneBringsTheDragon()
    {
        P.Battle("t0=13 uL13=1 i4=1");
        Assert.Equal(0, P.Pref("i4"));
        Assert.False(P.Shown("dragonShadow"));
        Assert.True(P.Until(() => P.Shown("dragonShadow"), 81));
        Assert.InRange(TimeScript.time, 20, 82);
        GameScript.health = 1000;
        ManaScript.mana = 2000;
        for (int i = 0; i < 10; i++) P.Do("key 1; key N; wait 1");
        Assert.True(P.Until(() => P.Pref("s4") == 1, 60));
        Assert.Equal(1, P.Pref("drag1"));
        P.Clean();
    }

    /// <summary>
    /// s6=245 with pL=1 is set so that this battle's exp passes the level cap. That raises pL and
    /// MenuScript.playerLevel to 2, and the levelUp banner is gone 2.5 seconds later.
    /// </summary>
    [Fact]
    public void ExpPastLevelCapRaisesPlayerLevel()
    {
        P.Battle("t0=13 uL13=1 pL=1 s6=245");
        ManaScript.mana = 100;
        Assert.False(P.Shown("levelUp"));
        P.Do("key 1; key N");
        Assert.True(P.Until(() => P.Shown("levelUp"), 40));
        Assert.Equal(2, P.Pref("pL"));
        Assert.Equal(2, MenuScript.playerLevel);
        P.Do("wait 2.5");
        Assert.False(P.Shown("levelUp"));
        P.Clean();
    }
}
