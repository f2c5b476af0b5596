// The menu scene (MenuScript), run through the example's scene as a player taps it.
using Example;
using UnityEngine;
using Xunit;

public class MenuScene
{
    /// <summary>
    /// A player with no preferences goes straight to scene 1 for the tutorial, where enemy HP is
    /// 20. One with fT=4 stays on scene 0, where bPlay appears by 0.45 s and bSpell only a second
    /// after that.
    /// </summary>
    [Fact]
    public void OpenGameSendsNewPlayerToTutorialAndShowsMenuToReturningOne()
    {
        P.Start(0);
        Assert.Equal(1, Host.LoadedLevel);
        Assert.True(P.Shown("talk"));
        Assert.Equal("20", P.Text("txtEnemyHP"));

        P.Start(0, "fT=4 c=1000 gem=7");
        Assert.Equal(0, Host.LoadedLevel);
        Assert.Equal("1000", P.Text("txtCoins"));
        Assert.Equal("7", P.Text("txtGems"));
        P.Do("wait 0.45");
        Assert.True(P.Shown("bPlay"));
        Assert.False(P.Shown("bSpell"));
        P.Do("wait 1");
        foreach (string b in new[] { "bUnits", "bItems", "bStats", "bAchieve", "bSpell" }) Assert.True(P.Shown(b), b);
        P.Clean();
    }

    /// <summary>
    /// The classic picker starts at 5 and the underworld one at hUWL, 3; a right press at the start
    /// changes neither. So cR then cL cL gives 3, and uR then uL gives 2.
    /// </summary>
    [Fact]
    public void PlayPicksModeAndLevelWithinUnlockedRange()
    {
        P.Menu("hUWL=3");
        P.Do("tap bPlay; wait 0.5");
        Assert.Equal("bArena is not on screen", P.Do("tap bArena"));
        Assert.Equal(new Vector3(0, 20, -50), P.Camera);
        Assert.Equal("5", P.Text("txtClassicLevel"));
        Assert.True(P.Shown("bUnderworld"));
        P.Do("tap cR; tap cL; tap cL");
        Assert.Equal("3", P.Text("txtClassicLevel"));
        P.Do("tap uR; tap uL");
        Assert.Equal("2", P.Text("txtUWLevel"));
        // level2 starts the classic level shown, 3.
        P.Do("tap level2; wait 0.5");
        Assert.Equal(1, Host.LoadedLevel);
        Assert.Equal("Level: 3", P.Text("txtLevel"));

        P.Menu("hUWL=3");
        // uL then bUnderworld starts mode 1 at level 2.
        P.Do("tap bPlay; wait 0.5; tap uL; tap bUnderworld; wait 0.5");
        Assert.Equal(1, Host.LoadedLevel);
        Assert.Equal(1, MenuScript.curGameMode);
        Assert.Equal("Level: 2", P.Text("txtLevel"));
        P.Clean();
    }

    /// <summary>
    /// Unlocking the Knight takes 300 of 1000 gold. Upgrades are paid in gems: Lv.2 costs 1 (5 to
    /// 4) and Lv.3 costs 2 (4 to 2). The next upgrade fails with the error sound and leaves uL5 at
    /// 3.
    /// </summary>
    [Fact]
    public void GuildUnlocksKnightForGold()
    {
        P.Menu("c=1000 gem=5 uL1=1");
        P.Do("tap bGuild; wait 0.5");
        Assert.Equal(new Vector3(0, -20, -50), P.Camera);
        Assert.Equal("Knight [UNLOCK]", P.Text("txtInfo5"));
        Assert.Equal("300", P.Text("txtUnitCost5"));
        P.Do("tap u5; wait 0.1");
        Assert.Equal("Unlock the Knight unit?", P.Text("txtDesc"));
        Assert.Equal("Cost: 300", P.Text("txtCost"));
        Assert.False(P.Shown("bConfirm2"));
        P.Do("tap bConfirm");
        Assert.Equal(700, P.Pref("c"));
        Assert.Equal(1, P.Pref("uL5"));
        Assert.Equal("Knight Lv.1", P.Text("txtInfo5"));
        Assert.False(P.Shown("shade1"));

        P.Do("tap u5; wait 0.1");
        Assert.Equal("Upgrade Knight to Lv.2", P.Text("txtDesc"));
        P.Do("tap bConfirm2");
        Assert.Equal(4, P.Pref("gem"));
        Assert.Equal(2, P.Pref("uL5"));

        // Even after the dialog is cancelled, tapping txtUpgrade still pays and upgrades, and
        // shade1 stays hidden.
        P.Do("tap u5; wait 0.1; tap bCancel; tap txtUpgrade");
        Assert.False(P.Shown("shade1"));
        Assert.Equal(2, P.Pref("gem"));
        Assert.Contains("sound: error", P.Do("tap txtUpgrade"));
        Assert.Equal(3, P.Pref("uL5"));

        // u8 gets no confirm button, and trying to unlock it with 700 gold plays the error sound
        // and spends nothing.
        P.Do("tap u8; wait 0.1");
        Assert.Equal("bConfirm is not on screen", P.Do("tap bConfirm"));
        Assert.Contains("sound: error", P.Do("tap bCancel; tap txtUnlock"));
        Assert.Equal(700, P.Pref("c"));
        // bAD then bAU log a shuffle.
        Assert.Contains("shuffle", P.Do("tap bAD; tap bAU"));
        P.Clean();
    }

    /// <summary>
    /// Gear 1 costs 1500 of 3000 gold, and its cost then shows as "-". Gear 8 gets no confirm
    /// button. Item 1 costs 250, bringing gold to 1250 and s2 to 1.
    /// </summary>
    [Fact]
    public void MerchantUnlocksGearAndBuysItems()
    {
        P.Menu("c=3000 s3=2");
        P.Do("tap bMerchant; wait 0.5; tap bGear");
        Assert.Equal(new Vector3(40, 0, -50), P.Camera);
        Assert.Equal("1500", P.Text("txtGearCosts1"));
        P.Do("tap g8");
        Assert.Equal("bConfirm3 is not on screen", P.Do("tap bConfirm3"));
        P.Do("tap bCancelGear; tap g1");
        Assert.Equal("Unlock Mithril Shield?", P.Text("txtGearTitle"));
        Assert.Equal("Cost: 1500", P.Text("txtGearCost"));
        // Confirming the gear also shows gotT.
        Assert.Contains("shown: gotT", P.Do("tap bConfirm3"));
        Assert.Equal(1500, P.Pref("c"));
        Assert.Equal(1, P.Pref("g1"));
        Assert.Equal(1, P.Pref("gearU1"));
        Assert.Equal("-", P.Text("txtGearCosts1"));

        P.Do("tap bAD2; tap bAU2; tap bItem; tap i1");
        Assert.Equal("Buy Health Boost?", P.Text("txtGearTitle"));
        Assert.Equal("Cost: 250", P.Text("txtGearCost"));
        P.Do("tap bConfirm4");
        Assert.Equal(1250, P.Pref("c"));
        Assert.Equal(1, P.Pref("i1"));
        Assert.Equal(1, P.Pref("s2"));
        Assert.Equal("1250", P.Text("txtCoins"));
        P.Clean();
    }

    /// <summary>
    /// The s0, s7 and s8 values decide which trophies show: these show achieve0, 6 and 12, but not
    /// 5, 8 or 24.
    /// </summary>
    [Fact]
    public void AchievementsShowTrophiesEarnedFromStats()
    {
        P.Menu("s0=600 s7=12 s8=9");
        P.Do("tap bAchieve; wait 0.5");
        Assert.Equal(new Vector3(60, 1.1f, -50), P.Camera);
        Assert.True(P.Shown("achieve0") && P.Shown("achieve12") && P.Shown("achieve6"));
        Assert.False(P.Shown("achieve24") || P.Shown("achieve5") || P.Shown("achieve8"));
        // Two downs then one up leave D1 at speed -1 while D0 keeps speed 1.
        P.Do("tap aD; tap aD; tap aU");
        Assert.Equal(-1, GameObject.Find("achieveList").animation["D1"].speed);
        Assert.Equal(1, GameObject.Find("achieveList").animation["D0"].speed);
        P.Clean();
    }

    /// <summary>
    /// The stats lines take their numbers from the s preferences (s0 12, s2 3, s6 900, s8 2). Only
    /// an owned ring such as r2 is on screen to be tapped for its text.
    /// </summary>
    [Fact]
    public void StatsShowCountersAndRingsOwned()
    {
        P.Menu("s0=12 s2=3 s4=1 s5=40 s6=900 s7=6 s8=2 r2=1");
        P.Do("tap bStats; wait 0.5");
        Assert.Equal(new Vector3(-20, 0, -50), P.Camera);
        Assert.Equal("Enemies Defeated: 12", P.Text("stats0"));
        Assert.Equal("Units Unlocked: 1", P.Text("stats1"));
        Assert.Equal("Items Bought: 3", P.Text("stats2"));
        Assert.Equal("EXP Earned: 900", P.Text("stats6"));
        Assert.Equal("Treasure Chests: 2", P.Text("stats8"));
        Assert.True(P.Shown("r2"));
        Assert.Equal("r0 is not on screen", P.Do("tap r0"));
        P.Do("tap r2");
        Assert.Equal("Ring of Health: Bonus Starting Health", P.Text("txtRing"));
        P.Clean();
    }

    /// <summary>
    /// Each code is a run of c taps ended by bEnter. A known code reports its reward (unit 12
    /// unlocked, 1500 gold, the undead army, ads disabled), and anything else reads Invalid Code.
    /// </summary>
    [Fact]
    public void SpellBookAnswersCodes()
    {
        P.Menu("c=100");
        P.Do("tap bSpell; wait 0.5");
        Assert.Equal("Enter A Special Code", P.Text("txtUnlocked"));
        P.Do("tap c0; tap c0; tap c0; tap c2; tap c0; tap bEnter");
        Assert.Equal("Unlocked Dragoon Unit!", P.Text("txtUnlocked"));
        Assert.Equal(1, P.Pref("uL12"));
        P.Do("tap c1; tap c2; tap c2; tap c2; tap c1; tap bEnter");
        Assert.Equal("Unlocked 1500 Gold!", P.Text("txtUnlocked"));
        // 100 starting gold plus 1500.
        Assert.Equal("1600", P.Text("txtCoins"));
        P.Do("tap c2; tap c0; tap c0; tap c0; tap c0; tap bEnter");
        Assert.Equal("Undead Army Activated!", P.Text("txtUnlocked"));
        Assert.True(MenuScript.isUndead);
        P.Do("tap c1; tap c1; tap c1; tap c1; tap c1; tap c2; tap c2; tap c1; tap bEnter");
        Assert.Equal("Disabled Ads", P.Text("txtUnlocked"));
        P.Do("tap c1; tap bEnter");
        Assert.Equal("Invalid Code", P.Text("txtUnlocked"));
        P.Clean();
    }

    /// <summary>
    /// The credits rise about 3 units over 2 seconds. After bBack the clone is destroyed, and the
    /// camera is back home.
    /// </summary>
    [Fact]
    public void ExtraPageAndCreditsRoll()
    {
        P.Menu();
        P.Do("tap bExtra; wait 0.5");
        Assert.Equal(new Vector3(-100, 0, -50), P.Camera);
        Assert.Contains("Facebook", P.Text("txtExtra"));
        Assert.True(P.Shown("bBack"));
        P.Do("tap bCredits");
        GameObject credits = GameObject.Find("CC(Clone)");
        float y = credits.transform.position.y;
        P.Do("wait 2");
        Assert.Equal(y + 3, credits.transform.position.y, 1);
        P.Do("tap bBack; wait 0.5");
        // A destroyed object compares equal to null through Object's ==, so this holds even though
        // the reference is kept.
        Assert.True(credits == null);
        Assert.Equal(new Vector3(0, 0, -50), P.Camera);
        P.Clean();
    }

    /// <summary>
    /// From another page both Back and Escape bring the camera home without quitting. Reset sets c
    /// and fT back to 0, and Escape on the main page quits.
    /// </summary>
    [Fact]
    public void BackEscapeQuitAndReset()
    {
        P.Menu("c=500");
        P.Do("tap bStats; wait 0.5; tap bBack; wait 0.5");
        Assert.Equal(new Vector3(0, 0, -50), P.Camera);
        Assert.False(P.Shown("bBack"));
        Assert.Equal("Pixel Kingdom", P.Text("txtTitle"));
        P.Do("tap bSpell; wait 0.5; key Escape; wait 0.5");
        Assert.Equal(new Vector3(0, 0, -50), P.Camera);
        Assert.False(Game.Quitted);
        P.Do("tap reset");
        Assert.Equal(0, P.Pref("c"));
        Assert.Equal(0, P.Pref("fT"));
        Assert.Contains("quit", P.Do("key Escape"));
        Assert.True(Game.Quitted);
        P.Clean();
    }

    /// <summary>
    /// Purchased(1) adds 30000 gold and Purchased(4) adds 50 gems (1 to 51). Purchased(9) adds
    /// 500000 gold and 150 gems (30100 to 530100, 51 to 201), and Purchased(7) sets goldD.
    /// </summary>
    [Fact]
    public void StorePurchaseAddsGoldGemsAndDoubler()
    {
        P.Menu("c=100 gem=1");
        MenuScript menu = P.Script<MenuScript>();
        menu.Purchased(1);
        Assert.Equal(30100, P.Pref("c"));
        Assert.Equal("30100", P.Text("txtCoins"));
        menu.Purchased(4);
        Assert.Equal("51", P.Text("txtGems"));
        menu.Purchased(9);
        Assert.Equal(530100, P.Pref("c"));
        Assert.Equal(201, P.Pref("gem"));
        menu.Purchased(7);
        Assert.Equal(1, P.Pref("goldD"));
        P.Clean();
    }
}
