// The trailer scene (MovieScript).
using UnityEngine;
using Xunit;

public class TrailerScene
{
    /// <summary>
    /// Checks that each prop key reports its prop as shown, then that timed waits later hide some
    /// props and remove one.
    /// </summary>
    [Fact]
    public void TrailerUnitsTakeTurnsAndKeysShowProps()
    {
        P.Start(2);
        Assert.Equal(2, Host.LoadedLevel);
        Assert.True(P.Shown("unit0") && P.Shown("unit9"));
        Assert.Contains("shown: infiniteLevels", P.Do("key Q"));
        Assert.Contains("shown: mouth", P.Do("key R"));
        Assert.Contains("shown: pc", P.Do("key T"));
        Assert.Contains("shown: license", P.Do("key Y"));
        // Key F is the only key here whose result must also carry a sound line, directly after the
        // title line.
        Assert.Contains("shown: title\nsound: ping", P.Do("key F"));
        Assert.Contains("shown: concept", P.Do("key U"));
        P.Do("key W; key E; wait 1.1");
        Assert.True(P.Shown("android") && P.Shown("software"));
        Assert.False(P.Shown("mouth"));
        // The waits add up: 1.1 then 1 more, so infiniteLevels is expected hidden by 2.1.
        Assert.Contains("hidden: infiniteLevels", P.Do("wait 1"));
        P.Do("wait 2");
        Assert.True(P.Shown("free"));
        Assert.False(P.Shown("pc") || P.Shown("ios") || P.Shown("license") || P.Shown("title"));
        P.Do("wait 12");
        // After 16.1 of total waiting, concept is expected to be gone entirely, not just hidden.
        Assert.Null(P.Obj("concept"));
        // This runs last, so a failed assert above skips it.
        P.Clean();
    }
}
