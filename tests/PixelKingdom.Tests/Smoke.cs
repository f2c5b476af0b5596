using UnityEngine;
using Xunit;

public class Smoke
{
    [Fact]
    public void WarriorWalks()
    {
        Host.Reset();
        Host.ResourceLoader = p => null;
        GameObject prefab = Host.Prefab("U1");
        prefab.layer = 9;
        prefab.AddComponent<BoxCollider>();
        var w = prefab.AddComponent<U1Warrior>();
        var b = new GameObject("base"); b.transform.parent = prefab.transform; w.@base = b;
        var s = new GameObject("shield"); s.transform.parent = prefab.transform; w.shield = s;
        var u = (GameObject)Object.Instantiate(prefab, new Vector3(-9, 0, 0), Quaternion.Euler(0, 180, 180));
        Assert.Equal("U1(Clone)", u.name);
        Assert.NotSame(b, u.GetComponent<U1Warrior>().@base);
        Host.Run(1);
        Assert.True(u.transform.position.x > -8.5f, u.transform.position.ToString());
        Assert.Empty(Host.Errors);
    }
}
