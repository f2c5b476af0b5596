// The rules the scenes rest on, one class per part, on the example's scenes.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CostRules
{
    // Each confirm shows when the gold or gems are just enough and not when one short.
    [Theory]
    [InlineData("u6", "bConfirm", "c", 2500, "")]
    [InlineData("u5", "bConfirm2", "gem", 3, "uL5=3")]
    [InlineData("bGear;g4", "bConfirm3", "c", 5000, "")]
    [InlineData("bItem;i4", "bConfirm4", "c", 750, "")]
    public void ConfirmShowsOnlyWhenThePriceIsPaid(string taps, string confirm, string money, int price, string prefs)
    {
        // Unit confirms belong to the guild; gear and item confirms belong to the merchant.
        string page = confirm == "bConfirm" || confirm == "bConfirm2" ? "bGuild" : "bMerchant";
        // Exact price first, one short last. The scene left behind is the one-short player.
        foreach (int have in new[] { price, price - 1 })
        {
            P.Menu($"{money}={have} {prefs}");
            // "bGear;g4" becomes "tap bGear; tap g4".
            P.Do($"tap {page}; wait 0.5; tap {taps.Replace(";", "; tap ")}; wait 0.1");
            Assert.True(P.Shown(confirm) == (have == price), $"{confirm} with {have}");
        }
        // Taps the hidden confirm of the one-short player. The saved money must stay at price - 1,
        // so nothing is spent.
        P.Do($"tap {confirm}");
        Assert.Equal(price - 1, P.Pref(money));
        P.Clean();
    }

    [Fact]
    public void OwnedGearAndCodeOnlyDragoonCannotBeBought()
    {
        P.Menu("c=99999 g3=1");
        P.Do("tap bMerchant; wait 0.5; tap bGear; tap g3");
        Assert.False(P.Shown("shade2"));
        Assert.Equal("-", P.Text("txtGearCosts3"));
        P.Do("tap bBack; wait 0.5; tap bGuild; wait 0.5; tap u12; wait 0.1");
        Assert.Equal("Cost: Requires Code", P.Text("txtCost"));
        Assert.Equal("[EXCLUSIVE]", P.Text("txtUnitCost12"));
        Assert.False(P.Shown("bConfirm"));
        P.Clean();
    }

    // The battle's costs (what is paid), the mana bar's (what blocks an icon) and the icons' texts agree;
    // Bandit Boots make the Rogue cost 7.
    [Fact]
    public void SummonCostsAgreeEverywhere()
    {
        P.Battle("t0=3 g2=1 uL3=1");
        GameScript game = P.Script<GameScript>();
        ManaScript mana = GameObject.Find("txtMana").GetComponent<ManaScript>();
        // Indexed by unit number. 3 is the Rogue at 7 with the boots (g2=1); without them it is
        // 10.
        int[] expected = { 0, 5, 10, 7, 20, 20, 15, 10, 40, 40, 60, 20, 5, 80, 20, 10, 15, 15, 5, 10 };
        for (int n = 0; n < 20; n++)
        {
            Assert.Equal(expected[n], game.GetUnitCost(n));
            Assert.Equal(expected[n], mana.GetCost(n));
        }
        // Slot 0 holds unit 3 (t0=3), so its icon shows the Rogue's 7.
        Assert.Equal("7", P.Text("unitCost0"));
        P.Clean();
    }

    // A unit that the mana cannot pay for is not chosen, by key or by tapping its (blocked) icon; mana never
    // goes below zero.
    [Fact]
    public void UnitTheManaCannotPayForIsNotSummoned()
    {
        P.Battle("t0=1 t1=4 uL1=1 uL4=1");
        // Unit 4 costs 20, so 6 cannot pay for it. t1=4 puts it behind key 2.
        ManaScript.mana = 6;
        P.Do("key 2; key N");
        Assert.False(P.Shown("U4"), "by key");
        P.Do("tap icon4; tap lane1");
        Assert.False(P.Shown("U4"), "by tapping the icon");
        Assert.True(ManaScript.mana >= 0, "mana " + ManaScript.mana);
    }
}

public class ProgressRules
{
    // A win at the highest level opens the next one; a replayed lower level opens nothing; Next goes on by one.
    [Theory]
    [InlineData(0, 5, 5, "hCL", 6)]
    [InlineData(0, 3, 5, "hCL", 5)]
    [InlineData(1, 4, 4, "hUWL", 5)]
    [InlineData(1, 2, 4, "hUWL", 4)]
    public void WinOpensNextLevelOnlyAtTheHighest(int mode, int level, int highest, string key, int after)
    {
        // Highest is the same in both modes, so only the played level decides the outcome.
        P.Start(1, $"fT=4 t0=1 hCL={highest} hUWL={highest}",
            () => { MenuScript.curGameMode = mode; MenuScript.curClassicLevel = MenuScript.curUWLevel = level; });
        GameScript game = P.Script<GameScript>();
        // The win is started directly, with no fighting. The wait lets the coroutine finish.
        game.StartCoroutine(game.Win2());
        P.Do("wait 3");
        Assert.Equal(after, P.Pref(key));
        Assert.Equal($"Level {level} Complete!", P.Text("txtLevelComplete"));
        // box1 is Next on the win screen.
        P.Do("tap box1; wait 1");
        Assert.Equal("Level: " + (level + 1), P.Text("txtLevel"));
        P.Clean();
    }

    // Enemies grow a level every ten classic levels, five every five Underworld levels.
    [Theory]
    [InlineData(0, 10, 2)]
    [InlineData(0, 11, 3)]
    [InlineData(1, 5, 6)]
    [InlineData(1, 6, 11)]
    public void EnemyLevelFollowsTheLevel(int mode, int level, int eLevel)
    {
        // The enemy level is set at load. Classic 10 gives 2, 11 gives 3; Underworld 5 gives 6, 6
        // gives 11.
        P.Battle(level: level, mode: mode, start: false);
        Assert.Equal(eLevel, GameScript.eLevel);
    }

    // Classic levels 1-3 show their own field at load and spawn its enemies, whatever the last battle's were.
    [Theory]
    [InlineData(1, 10, 18)]
    [InlineData(2, 19, 27)]
    [InlineData(3, 28, 35)]
    public void FirstClassicLevelsSpawnTheirOwnFieldsEnemies(int level, int first, int last)
    {
        // Environment 7 stands for the last battle's field, which the chosen level must override.
        P.Start(1, "fT=4 t0=1 hCL=3", () => { MenuScript.curClassicLevel = level; GameScript.environment = 7; });
        // The load output lists shown objects; bg<level> must be a whole name in that list.
        Assert.Matches(@"shown: (.*, )?bg" + level + @"\b", P.Log);
        P.Do("tap bStart");
        GameObject enemy = null;
        Assert.True(P.Until(() => (enemy = Host.Objects.FirstOrDefault(g => g.name.StartsWith("E") && g.name.EndsWith("(Clone)"))) != null, 10));
        // Drops "E" and the seven characters of "(Clone)": "E12(Clone)" gives 12.
        Assert.InRange(int.Parse(enemy.name[1..^7]), first, last);
        P.Clean();
    }

    // The Underworld opens at classic level 50, the Arena at 500 enemies, the Gladiator at Arena wave 100,
    // the Pirate at 100 chests.
    [Theory]
    [InlineData("hCL=50", "hUWL", 1)]
    [InlineData("hCL=49", "hUWL", 0)]
    [InlineData("s0=500", "hAL", 1)]
    [InlineData("hAL=100", "uL14", 1)]
    [InlineData("s8=100", "uL15", 1)]
    [InlineData("s8=99", "uL15", 0)]
    public void ModesAndUnitsOpenAtTheirThresholds(string prefs, string key, int value)
    {
        // The thresholds are applied at menu load. The rows one short must leave the key at 0.
        P.Start(0, "fT=4 " + prefs);
        Assert.Equal(value, P.Pref(key));
    }

    // Arena: seven enemies a wave; every fifth wave the enemies gain a level and the next wave comes faster.
    [Fact]
    public void ArenaWavesOfSevenGrowEveryFive()
    {
        P.Battle(mode: 2, start: false);
        P.Do("tap bStart");
        // Each enemy at the castle takes one health, so 1000 keeps the run going and 1000 - health
        // counts the arrivals.
        GameScript.health = 1000;
        // Enemies that reached the castle plus those still on the field, so none is missed between
        // waves.
        int Spawned() => (int)(1000 - GameScript.health)
            + Host.Objects.Count(g => g.active && System.Text.RegularExpressions.Regex.IsMatch(g.name, @"^E\d+\(Clone\)$"));
        Assert.True(P.Until(() => SpawnScript.wave == 2, 30));
        int before = Spawned();
        Assert.True(P.Until(() => SpawnScript.wave == 3, 30));
        Assert.Equal(7, Spawned() - before);
        float normal = SpawnScript.w;
        // Jumps ahead, so the next wave is a fifth one without waiting through four.
        SpawnScript.wave = 4;
        Assert.True(P.Until(() => SpawnScript.wave == 5, 30));
        // One frame after the wave change, before the level and the pace are read.
        P.Do("wait 0.1");
        Assert.Equal(2, GameScript.eLevel);
        Assert.True(SpawnScript.w < normal, $"{SpawnScript.w} < {normal}");
    }
}

public class RewardRules
{
    // A gem every third classic level and every second Underworld level, at the highest level only; two with
    // the doubler.
    [Theory]
    [InlineData(0, 3, 3, false, 1)]
    [InlineData(0, 3, 3, true, 2)]
    [InlineData(0, 4, 4, false, 0)]
    [InlineData(0, 3, 5, false, 0)]
    [InlineData(1, 2, 2, false, 1)]
    [InlineData(1, 3, 3, false, 0)]
    public void GemsEveryThirdOrSecondLevel(int mode, int level, int highest, bool doubler, int gems)
    {
        P.Start(1, $"fT=4 t0=1 hCL={highest} hUWL={highest}", () =>
        {
            MenuScript.curGameMode = mode;
            MenuScript.curClassicLevel = MenuScript.curUWLevel = level;
            MenuScript.gemDoubler = doubler;
        });
        // Called directly. gBack shows only when a gem is given; a lower level (3 of 5) gives
        // none.
        P.Script<GameScript>().GemCheck();
        Assert.Equal(gems, P.Pref("gem"));
        Assert.Equal(gems > 0, P.Shown("gBack"));
    }

    // Bonus gold: half of (level + 1) x 10, less up to 10 for lost health, half again for a perfect round,
    // a fifth more with the Ring of Wealth.
    [Fact]
    public void BonusGoldGrowsWithRingAndPerfectRound()
    {
        int Bonus(string prefs, float health)
        {
            // Level 9: (9 + 1) x 10 = 100, half is 50, perfect gives 75, the ring gives 75 x 1.2 =
            // 90.
            P.Start(1, "fT=4 t0=1 " + prefs, () => MenuScript.curClassicLevel = 9);
            GameScript.health = health;
            GameScript game = P.Script<GameScript>();
            game.StartCoroutine(game.Win2());
            P.Do("wait 3");
            return int.Parse(P.Text("txt4").Substring("Bonus Gold: ".Length));
        }
        int perfect = Bonus("hCL=9", 10), hurt = Bonus("hCL=9", 5), ring = Bonus("hCL=9 r0=1", 10);
        Assert.Equal(75, perfect);
        Assert.Equal(47, hurt);
        Assert.Equal(90, ring);
        // The ring run is the last and starts with no saved gold, so its saved gold is its bonus
        // alone.
        Assert.Equal(90, P.Pref("c"));
    }

    // Each coin that a fallen enemy drops adds its gold, two with the doubler (the menu's goldD), and goes; the
    // win saves it with the bonus.
    [Theory]
    [InlineData("", 3)]
    [InlineData("goldD=1", 6)]
    public void FallenEnemysCoinsAddToTheSavedGold(string prefs, int coins)
    {
        P.Menu("c=100 t0=1 " + prefs);
        P.Do("tap bPlay; wait 0.5; tap level2; wait 0.5");
        var goblin = P.Put(Resources.Load("E/E1"), 2).GetComponent<EnemyScript>();
        P.Do("wait 0.1");
        // Felled outright; three coins appear, then go a second later as they are collected.
        goblin.TakeDamage(goblin.hp);
        Assert.Contains("shown: P, E10, C x3", P.Do("wait 0.1"));
        Assert.Contains("gone: P, E10, C x3", P.Do("wait 1"));
        GameScript game = P.Script<GameScript>();
        game.StartCoroutine(game.Win2());
        P.Do("wait 3");
        // Start of 100, plus the bonus, plus 3 coins (6 doubled).
        Assert.Equal(100 + game.GetBonusGold() + coins, P.Pref("c"));
        P.Clean();
    }

    // A unit that reaches a chest opens it: the chest goes, it counts once, and the win adds it to the chests found.
    [Fact]
    public void UnitOpensChestOnceAndTheWinCountsIt()
    {
        P.Battle("t0=1 uL1=1 s8=4");
        Assert.False(P.Shown("chest(Clone)"));
        GameScript game = P.Script<GameScript>();
        // One chest at the origin, in the lane the N key sends to.
        var chest = (GameObject)Object.Instantiate(game.chest, new Vector3(0, 0, 0), Quaternion.identity);
        ManaScript.mana = 300;
        P.Do("key 1; key N");
        Assert.True(P.Until(() => chest == null, 15));
        // A second unit crosses the same spot, so a chest counted twice would show as 2.
        P.Do("key 1; key N; wait 8");
        Assert.Equal(1, GameScript.chests);
        game.StartCoroutine(game.Win2());
        P.Do("wait 3");
        // 4 found before, plus this battle's one.
        Assert.Equal(5, P.Pref("s8"));
        P.Clean();
    }

    // Trophies once a counter reaches its threshold, not before.
    [Theory]
    [InlineData("s0=49", 1, 0, "eD1", 1)]
    [InlineData("s0=48", 1, 0, "eD1", 0)]
    [InlineData("s8=9", 0, 1, "cGot1", 1)]
    [InlineData("s8=9 cGot1=1", 0, 1, "cGot2", 0)]
    public void BattleTrophiesAtThresholds(string prefs, int enemies, int chests, string trophy, int got)
    {
        // Counters are added at the win: 49 + 1 reaches 50 for eD1, 48 + 1 does not. 9 + 1 chests
        // gives cGot1, and cGot2 is not due at 10.
        P.Start(1, "fT=4 t0=1 hCL=5 " + prefs, () => MenuScript.curClassicLevel = 2);
        GameScript.enemiesDefeated = enemies;
        GameScript.chests = chests;
        GameScript game = P.Script<GameScript>();
        game.StartCoroutine(game.Win2());
        Assert.Equal(got == 1, P.Until(() => P.Shown("gotT"), 3));
        Assert.Equal(got, P.Pref(trophy));
    }

    // The 50th unit ever summoned shows the trophy, once.
    [Fact]
    public void SummonTrophyAtFiftiethUnitOnce()
    {
        // 48 before: the first summon makes 49, the second 50 (trophy), the third 51 (none).
        P.Battle("t0=1 uL1=1 s5=48");
        ManaScript.mana = 50;
        Assert.DoesNotContain("gotT", P.Do("key 1; key B"));
        Assert.Contains("shown: gotT", P.Do("key 1; key N"));
        // Lets the trophy banner hide, so the third summon's output is not confused by it.
        P.Do("wait 1.5");
        Assert.DoesNotContain("gotT", P.Do("key 1; key M"));
        P.Clean();
    }

    // Menu trophies: the fifth unit unlocked, the tenth item bought.
    [Fact]
    public void MenuTrophiesAtThresholds()
    {
        // s1=4 makes u6 the fifth unit unlocked; s2=9 makes this item the tenth bought.
        P.Menu("c=9999 s1=4 s2=9");
        P.Do("tap bGuild; wait 0.5; tap u6; wait 0.1");
        Assert.Contains("shown: gotT", P.Do("tap bConfirm"));
        Assert.Equal(1, P.Pref("unitU1"));
        P.Do("wait 1.5; tap bBack; wait 0.5; tap bMerchant; wait 0.5; tap bItem; tap i2");
        Assert.Contains("shown: gotT", P.Do("tap bConfirm4"));
        Assert.Equal(1, P.Pref("gold1"));
        P.Clean();
    }

    // Arena wave 10 gives its trophy only past the best wave so far.
    [Fact]
    public void ArenaTrophyOnlyPastBestWave()
    {
        // The best wave is already 10. Starting at 9, the run reaches wave 10 without passing it.
        P.Battle("t0=1 uL1=1 hAL=10", mode: 2);
        GameScript.health = 1000;
        SpawnScript.wave = 9;
        Assert.False(P.Until(() => P.Shown("gotT"), 25));
        Assert.Equal(10, SpawnScript.wave);
    }

    // The top achievements (Underworld 100, Arena 250, 100000 gold, all seven rings) show.
    [Fact]
    public void TopAchievementsShow()
    {
        // The four top thresholds are met exactly, and Clean runs before the checks.
        P.Menu("hUWL=100 hAL=250 gE=100000 r=7");
        P.Do("tap bAchieve; wait 0.5");
        P.Clean();
        Assert.True(P.Shown("achieve45") && P.Shown("achieve46") && P.Shown("achieve47") && P.Shown("achieve48"));
    }
}

public class TeamRules
{
    // Eight slots at most; taking one off closes the gap and frees its unit; the team is saved on start.
    [Fact]
    public void EightSlotsAtMostAndGapsClose()
    {
        // Ten units are unlocked, two more than the slots.
        P.Battle(string.Join(" ", Enumerable.Range(1, 10).Select(n => $"uL{n}=1")), start: false);
        P.Do("tap bUnits; wait 0.5");
        // b<n> adds unit n + 1. Taps nine and ten find the team full.
        for (int b = 0; b < 10; b++) P.Do("tap b" + b);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, MenuScript.Team);
        // Slot t8 is checked too and must stay hidden.
        Assert.Equal(8, Enumerable.Range(0, 9).Count(i => P.Shown("t" + i)));
        Assert.False(P.Shown("bb8"));
        // Takes unit 4 off. Later units move left and the last slot becomes 0.
        P.Do("tap t3; wait 0.1");
        Assert.Equal(new[] { 1, 2, 3, 5, 6, 7, 8, 0 }, MenuScript.Team);
        Assert.False(P.Shown("t7"));
        // b0 is unit 1, already in the team, so only unit 10 goes in.
        P.Do("tap b9; tap b0");
        Assert.Equal(new[] { 1, 2, 3, 5, 6, 7, 8, 10 }, MenuScript.Team);
        P.Do("tap bStart; wait 1");
        Assert.Equal(10, P.Pref("t7"));
        Assert.Equal(5, P.Pref("t3"));
        P.Clean();
    }
}

public class BoostRules
{
    // The price doubles from 10 up to 320; then "Max Boost" and no more mana is taken; short mana buys nothing.
    [Fact]
    public void BoostPriceDoublesUpToCap()
    {
        P.Battle();
        ManaScript.mana = 5;
        // 5 is short of the first price of 10, so the cap stays at 10.
        P.Do("tap propMana");
        Assert.Equal(10, GameScript.boostCap);
        ManaScript.mana = 1000;
        foreach (int price in new[] { 10, 20, 40, 80, 160, 320 })
        {
            int before = ManaScript.mana;
            P.Do("key BackQuote");
            // One less is allowed for the mana regained within the same frame.
            Assert.InRange(before - ManaScript.mana, price - 1, price);
        }
        Assert.Equal("Max Boost", P.Text("txtBoost"));
        Assert.Equal(0.2f, ManaScript.w, 3);
        int left = ManaScript.mana;
        P.Do("key BackQuote");
        // At the cap the key takes nothing; only regain can raise the mana.
        Assert.InRange(ManaScript.mana, left, left + 1);
        // Six doublings from 10: 10 x 2^6 = 640.
        Assert.Equal(640, GameScript.boostCap);
        P.Clean();
    }
}

public class CastleRules
{
    // A unit reaching the enemy's castle takes its mana cost off the enemy HP and goes.
    [Theory]
    [InlineData("U/U13", "U13", 80)]
    [InlineData("U/U19", "U19S", 10)]
    [InlineData("UN/U3D", "U3", 10)]
    public void UnitAtEnemyCastleDealsItsManaCost(string prefab, string name, int damage)
    {
        P.Battle(start: false);
        // x 9.2 is at the enemy castle. The enemy HP starts at 100.
        var unit = P.Put(Resources.Load(prefab), 9.2f);
        unit.name = name;
        Assert.True(P.Until(() => unit == null, 5));
        Assert.Equal(100 - damage, P.EnemyHP);
        P.Clean();
    }

    // An enemy reaching the player's castle takes 1 HP and goes; in the Arena units deal nothing.
    [Fact]
    public void EnemyAtPlayerCastleTakesOneHp()
    {
        P.Battle(mode: 2, start: false);
        // The enemy and the unit are in opposite lanes (2 and -2), so they never meet.
        var enemy = P.Put(Resources.Load("E/E1"), -9.2f, 2);
        var unit = P.Put(Resources.Load("U/U1"), 9.2f, -2);
        unit.name = "U1";
        Assert.True(P.Until(() => enemy == null && unit == null, 5));
        Assert.Equal(9, GameScript.health);
        Assert.Equal("9", P.Text("txtHealth"));
        // The Arena has no enemy HP, so the unit's arrival must leave "-".
        Assert.Equal("-", P.Text("txtEnemyHP"));
        P.Clean();
    }
}

public class SpellRules
{
    // Each reward code pays once; the second time it is refused.
    [Theory]
    [InlineData("BCCCB", "Unlocked 1500 Gold!", 1500, 0, "Stop Being Greedy...")]
    [InlineData("CCCCB", "Got 5,000 Gold and 5 Gems.", 5000, 5, "Invalid Code")]
    [InlineData("BAABBBC", "Got 100,000 Gold!", 100000, 0, "Invalid Code")]
    [InlineData("CBBBBBC", "Got 50 Gems!", 0, 50, "Invalid Code")]
    [InlineData("ABCCABB", "Got 10 Gems!", 0, 10, "Invalid Code")]
    [InlineData("ABBAA", "Got 5,000 Gold!", 5000, 0, "Invalid Code")]
    [InlineData("ACCCB", "Got 7,500 Gold and 10 Gems!", 7500, 10, "Invalid Code")]
    [InlineData("BABABABAC", "Got 300,000 Gold!", 300000, 0, "Invalid Code")]
    [InlineData("AAACA", "Unlocked Dragoon Unit!", 0, 0, "Invalid Code")]
    public void RewardCodesAnswerOnce(string code, string first, int gold, int gems, string second)
    {
        // 10 gold and 1 gem to start, so the added amounts show apart from zero.
        P.Menu("c=10 gem=1");
        P.Do("tap bSpell; wait 0.5");
        // Letters map to buttons: A is c0, B is c1, C is c2.
        string spell = string.Join("; ", code.Select(ch => "tap c" + (ch - 'A'))) + "; tap bEnter";
        P.Do(spell);
        Assert.Equal(first, P.Text("txtUnlocked"));
        Assert.Equal((10 + gold).ToString(), P.Text("txtCoins"));
        Assert.Equal((1 + gems).ToString(), P.Text("txtGems"));
        P.Do(spell);
        Assert.Equal(second, P.Text("txtUnlocked"));
        Assert.Equal(10 + gold, P.Pref("c"));
        Assert.Equal(1 + gems, P.Pref("gem"));
        P.Clean();
    }

    // The switches turn back off with the same code.
    [Theory]
    [InlineData("CAAAA", "Undead Army Activated!", "Undead Army Deactivated!", "ua")]
    [InlineData("BBBBBCCB", "Disabled Ads", "Enabled Ads", "ads")]
    public void SwitchCodesToggle(string code, string on, string off, string key)
    {
        P.Menu();
        P.Do("tap bSpell; wait 0.5");
        string spell = string.Join("; ", code.Select(ch => "tap c" + (ch - 'A'))) + "; tap bEnter";
        P.Do(spell);
        Assert.Equal(on, P.Text("txtUnlocked"));
        Assert.Equal(1, P.Pref(key));
        P.Do(spell);
        Assert.Equal(off, P.Text("txtUnlocked"));
        Assert.Equal(0, P.Pref(key));
    }
}

public class TutorialRules
{
    // The old man's line cannot be skipped while he speaks; the unlock screen takes no tap in its first second.
    [Fact]
    public void TalkAndUnlockScreenCannotBeRushed()
    {
        P.Start(0);
        // The tap at 0.5 s falls while he speaks. After 2 s the first line must be shown whole.
        P.Do("wait 0.5; tap talk; wait 2");
        Assert.Equal("Hello Adventurer, welcome to the Pixel\nKingdom.", P.Text("txtTalk"));
        // The last tap comes 0.5 s after the unlock screen appears, inside its first second.
        P.Do("tap talk; wait 3; tap talk; wait 3; tap talk; wait 0.5; tap unlockUnit");
        Assert.True(P.Shown("unlockUnit"));
        P.Do("wait 1; tap unlockUnit");
        Assert.False(P.Shown("unlockUnit"));
        P.Clean();
    }

    // In the tutorial neither the pause nor the game over offers the way home; retry replays the lesson.
    [Fact]
    public void TutorialOffersNoWayHome()
    {
        P.Start(1, "fT=1");
        P.Do("wait 3; tap talk; wait 3; tap talk; wait 3; tap talk; wait 1; tap bPause; wait 0.5");
        Assert.True(P.Shown("box1"));
        Assert.False(P.Shown("box0") || P.Shown("box2"));
        P.Do("tap box1");
        GameScript.health = 1;
        Assert.True(P.Until(() => P.Shown("txtGameOver"), 60));
        Assert.True(P.Shown("box0"));
        Assert.False(P.Shown("box2"));
        // box0 is retry. The talk restarts and fT stays 1, so the tutorial is not marked done.
        P.Do("tap box0; wait 2");
        Assert.Equal("Great job, adventurer!", P.Text("txtTalk"));
        Assert.Equal(1, P.Pref("fT"));
    }
}

public class CombatRules
{
    // A Fireball explodes on the hit that fells it, whatever its HP before, and falls once; a hit it lives
    // through leaves no explosion.
    [Theory]
    [InlineData(5, 20, 1)]
    [InlineData(50, 60, 1)]
    [InlineData(5, 1, 0)]
    public void FireballExplodesOnceWhenItFalls(int hp, int damage, int falls)
    {
        P.Battle(start: false);
        var fireball = P.Put(Resources.Load("E/E28"), 5);
        // A frame passes before hp is set, so the hit meets the value set here.
        P.Do("wait 0.1");
        fireball.GetComponent<EnemyScript>().hp = hp;
        fireball.SendMessage("TakeDamage", damage);
        P.Do("wait 0.1");
        Assert.Equal(falls, P.Count("explode(Clone)"));
        P.Do("wait 0.5");
        Assert.Equal(falls == 0, P.Obj("E28(Clone)") != null);
        Assert.Equal(falls, GameScript.enemiesDefeated);
        // 10 exp for each fall.
        Assert.Equal(10 * falls, GameScript.exp);
        P.Clean();
    }

    // Two blows in one frame fell an enemy once: one kill, its exp and three coins once.
    [Theory]
    [InlineData("E/E1", 10)]
    [InlineData("E/E5", 20)]
    public void EnemyStruckTwiceInOneFrameFallsOnce(string enemy, int exp)
    {
        P.Battle(start: false);
        var foe = P.Put(Resources.Load(enemy), 5);
        P.Do("wait 0.1");
        // Both blows land before any frame passes.
        foe.SendMessage("TakeDamage", 999);
        foe.SendMessage("TakeDamage", 999);
        P.Do("wait 0.1");
        Assert.Equal(1, GameScript.enemiesDefeated);
        Assert.Equal(exp, GameScript.exp);
        Assert.Equal(3, P.Count("C(Clone)"));
        P.Clean();
    }

    // A Big Slime splits into three slimes on the hit that fells it, once, though it had HP to spare before it.
    [Fact]
    public void BigSlimeSplitsOnceWhenItFalls()
    {
        P.Battle(start: false);
        var slime = P.Put(Resources.Load("E/E17"), 5);
        P.Do("wait 0.1");
        slime.GetComponent<EnemyScript>().hp = 5;
        slime.SendMessage("TakeDamage", 20);
        // The second blow hits a slime already felled and must not split it again.
        slime.SendMessage("TakeDamage", 20);
        P.Do("wait 0.1");
        Assert.Equal(3, Host.Objects.Count(g => g.active && g.GetComponent<EE10Slime>() != null));
        Assert.Equal(1, GameScript.enemiesDefeated);
        P.Clean();
    }

    // An enemy stunned by a second Viking shout while the first holds walks on when the second ends.
    [Theory]
    [InlineData("E/E1")]
    [InlineData("E/E5")]
    public void EnemyWalksOnAfterTwoShouts(string enemy)
    {
        P.Battle(start: false);
        var foe = P.Put(Resources.Load(enemy), 5);
        P.Do("wait 0.1");
        GameObject shout = P.Script<GameScript>().shout;
        Object.Instantiate(shout, foe.transform.position, Quaternion.identity);
        P.Do("wait 0.5");
        float x = foe.transform.position.x;
        // The second shout lands while the first stun still holds.
        Object.Instantiate(shout, foe.transform.position, Quaternion.identity);
        P.Do("wait 0.9");
        // 0.9 s after the second shout the enemy has not moved.
        Assert.Equal(x, foe.transform.position.x);
        P.Do("wait 1");
        // Enemies walk towards lower x.
        Assert.True(foe.transform.position.x < x - 0.3f);
        P.Clean();
    }

    // An Imp struck again and again shifts one lane at a time and ends in a lane, not stalled between two.
    [Fact]
    public void ImpStruckWhileShiftingEndsInALane()
    {
        P.Battle(start: false);
        var imp = P.Put(Resources.Load("E/E16"), 5);
        P.Do("wait 0.1");
        for (int i = 0; i < 30; i++)
        {
            imp.SendMessage("TakeDamage", 1);
            P.Do("wait 0.04");
        }
        P.Do("wait 2");
        // Rounded to 3 places, since the lanes are at -2, 0 and 2.
        Assert.Contains((float)System.Math.Round(imp.transform.position.y, 3), new[] { -2f, 0f, 2f });
        Assert.InRange(imp.transform.position.x, 0, 8);
        P.Clean();
    }

    // A Pirate's bomb that two enemies reach at once blows up once.
    [Fact]
    public void PirateBombBlowsUpOnce()
    {
        P.Battle(start: false);
        GameObject bomb = ((GameObject)Resources.Load("U/U15")).GetComponent<U15Pirate>().bomb;
        P.Put(bomb, 3);
        // Both goblins arrive at the bomb's x in the same frame.
        P.Put(Resources.Load("E/E1"), 3);
        P.Put(Resources.Load("E/E1"), 3);
        Assert.True(P.Until(() => P.Count("BE(Clone)") > 0, 2));
        Assert.Equal(1, P.Count("BE(Clone)"));
        P.Clean();
    }

    // The Spawn Plant's seeds land in every lane, the top one too.
    [Fact]
    public void SeedsLandInEveryLane()
    {
        P.Battle(start: false);
        GameObject seed = ((GameObject)Resources.Load("E/E25")).GetComponent<EnemyRanged>().projectile;
        // Thirty seeds from one seed state give all three lanes.
        var seeds = Enumerable.Range(0, 30).Select(_ => (GameObject)Object.Instantiate(seed)).ToList();
        P.Do("wait 0.1");
        Assert.Equal(new[] { -2f, 0f, 2f }, seeds.Select(s => s.transform.position.y).Distinct().OrderBy(y => y));
        P.Clean();
    }

    // A Goblin Archer's shot flies down its lane, takes archerProjectile off the unit it meets, once, and goes.
    [Fact]
    public void EnemyShotHurtsTheUnitItMeetsOnceAndGoes()
    {
        P.Battle(start: false);
        P.Put(Resources.Load("E/E5"), 5);
        var unit = P.Put(Resources.Load("U/U1"), -5).GetComponent<UnitScript>();
        // The unit's hp is private, so it is read by reflection.
        FieldInfo hp = typeof(UnitScript).GetField("hp", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.True(P.Until(() => P.Shown("archerProjectile(Clone)"), 10));
        GameObject shot = P.Obj("archerProjectile(Clone)");
        int before = (int)hp.GetValue(unit);
        Assert.True(P.Until(() => shot == null, 1));
        Assert.True(GameScript.archerProjectile > 0);
        Assert.Equal(before - GameScript.archerProjectile, (int)hp.GetValue(unit));
        Assert.True(unit.transform.position.x < 5);
        P.Clean();
    }

    // The Necromancer's skeletons fight at the Necromancer's level (3: a blow of 12 x 2.4).
    [Fact]
    public void SkeletonsFightAtTheNecromancersLevel()
    {
        P.Battle("uL10=3", start: false);
        GameObject skeleton = ((GameObject)Resources.Load("U/U10")).GetComponent<UnitRanged>().projectile;
        var goblin = P.Put(Resources.Load("E/E1"), 2).GetComponent<EnemyScript>();
        P.Do("wait 0.1");
        P.Put(skeleton, 0);
        Assert.True(P.Until(() => goblin.hp < goblin.maxhp, 5));
        // Level 3 blow: 12 x 2.4 = 28.8, of which 28 is taken off.
        Assert.Equal(28, goblin.maxhp - goblin.hp);
        P.Clean();
    }
}
