// The Resources folder and the prefabs of the scripts' prefab fields (Unity's assets are not in the source):
// each prefab is built once, from the tables below, and never lives; Instantiate makes its live copies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    public static class Prefabs
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Type[] scripts = typeof(GameScript).Assembly.GetTypes();

        // Resources.Load(path): the first pattern that matches builds it (A/ clips and I/ materials aside);
        // anything else is a blank placeholder.
        static readonly (string Pattern, Func<Match, GameObject> Make)[] ResourceTable =
        {
            (@"^U/U(\d+)$", m => Actor("U" + m.Groups[1].Value, 9, Script("U" + m.Groups[1].Value))),
            (@"^UN/U(\d+)D$", m => Actor("U" + m.Groups[1].Value + "D", 9, Script("U" + m.Groups[1].Value))),
            (@"^U/UT$", m => Make("UT", 9, null, typeof(UTurret))),
            (@"^E/E12$", m => Make("E12", 10, null, typeof(ShellScript))),
            (@"^E/E(\d+)$", m => Actor("E" + m.Groups[1].Value, 10, Script("EE" + m.Groups[1].Value))),
            (@"^E(10|20|50|100)$", m => Make(m.Value, 0, null, typeof(exptext))),
            (@"^gT$", m => Make("gT", 0, null, typeof(Trophyy))),
            (@"^R/R\d+$", m => Make(m.Value.Substring(2), 0, null, typeof(RingScript))),
            (@"^CC$", m => Make("CC", 0, null, typeof(CreditsScript))),
            (@"^C$", m => Make("C", 0, null, typeof(CoinScript))),
            (@"^BG/(bg\d+)$", m => Field(m.Groups[1].Value)),
            // The team page's icons have no script, but the player taps them.
            (@"^T/t\d+$", m => Host.Prefab(m.Value.Substring(2)).AddComponent<BoxCollider>().gameObject),
            (@"^P1?$", m => Make(m.Value, 0, null, typeof(Animate2Script))),
            // The effects that the scripts leave behind go when their animation ends, as the puffs do.
            (@"^BE$", m => Make("BE", 0, "bE", typeof(Animate2Script))),
            (@"^L$", m => Make("L", 16, null, typeof(Animate2Script))),
            (@"^H$", m => Make("H", 15, null, typeof(Animate2Script))),
            (@"^pB$", m => Make("pB", 31, null, typeof(Push2Script))),
            (@"^ES$", m => Make("ES", 0, "ES", typeof(SlashScript1))),
            (@"^fS$", m => Make("fS", 0, "fS", typeof(SlashScript))),
        };

        // The GameObject fields that the scripts pass to Instantiate; those that the next table does not build
        // are blank prefabs.
        static readonly string[] PrefabFields =
        {
            "attackObj", "bomb", "chest", "dodgeObject", "dragonBreath", "dust", "explode", "green", "pop", "projectile",
            "projectile2", "projectile3", "roar", "shout", "slash1", "special", "turtle",
        };

        // By "Class.field" or "field".
        static readonly Dictionary<string, Func<GameObject>> FieldPrefabs = new Dictionary<string, Func<GameObject>>
        {
            ["attackObj"] = () => Make("attackObj", 0, null, typeof(SlashScript)),
            ["slash1"] = () => Make("slash1", 0, null, typeof(SlashScript)),
            ["shout"] = Shout,
            ["U15Pirate.bomb"] = () => Make("bomb", 0, null, typeof(PirateBomb)),
            ["U2Archer.projectile"] = () => Projectile("arrow", 10, 12, null),
            ["U4Wizard.projectile"] = () => Projectile("fireball", 10, 19, null),
            ["U4Wizard.special"] = () => Projectile("iceBolt", 10, 19, "iC"),
            ["U6Cleric.projectile"] = Heal,
            ["UTurret.projectile"] = () => Projectile("canonBall", 10, 0, "cB", true),
            ["U11Ninja.projectile"] = () => Shuriken("shuriken", false, false),
            ["U11Ninja.projectile2"] = () => Shuriken("shurikenUp", true, false),
            ["U11Ninja.projectile3"] = () => Shuriken("shurikenDown", false, true),
            ["U16Druid.projectile"] = () => Make("push", 0, "dM", typeof(Push2Script)),
            ["U10Necromancer.projectile"] = () => Make("USkeleton", 9, null, typeof(USkeleton)),
            ["U10Necromancer.special"] = () => Make("UDemon", 9, null, typeof(UDemon)),
            ["EE25SpawnPlant.projectile"] = () => Make("seed", 0, null, typeof(SeedScript)),
            ["EE28Fireball.explode"] = () => Make("explode", 0, "bE", typeof(Animate2Script)),
            ["GameScript.chest"] = () => Make("chest", 0, null, typeof(ChestScript)),
            // The enemies' shots, on the layer (or with the tag) by which UnitScript takes each one's damage.
            ["EE5GoblinArcher.projectile"] = () => Make("archerProjectile", 28, null, typeof(EnemyProjectileScript)),
            ["EE7SnakeSpitter.projectile"] = () => Make("snakeProjectile", 17, null, typeof(EnemyProjectileScript)),
            ["EE23PoisonPlant.projectile"] = () => Make("snakeProjectile", 17, null, typeof(EnemyProjectileScript)),
            ["EE32GoblinCanon.projectile"] = () => Make("canonProjectile", 27, null, typeof(EnemyProjectileScript)),
            ["EE41PoisonSpider.projectile"] = () => Make("spiderProjectile", 29, null, typeof(EnemyProjectileScript)),
            ["EE13MagicTablet.projectile"] = () => Make("wizardProjectile", 30, null, typeof(EnemyProjectileScript)),
            ["EEDragon.projectile"] = () => Make("dragonProjectile", 0, "dP", typeof(EnemyProjectileScript)),
        };

        // The flags that make each unit or enemy class the one it is; the Bard carries the boost (tag bM).
        static readonly Dictionary<string, string[]> Flags = new Dictionary<string, string[]>
        {
            ["U4Wizard"] = new[] { "isWizard" }, ["U8Berserker"] = new[] { "berserker" }, ["U9Paladin"] = new[] { "paladin" },
            ["U10Necromancer"] = new[] { "isNecro" }, ["U11Ninja"] = new[] { "isNinja" }, ["U13Champion"] = new[] { "champion" },
            ["U17Engineer"] = new[] { "engineer" }, ["U18Bard"] = new[] { "bard" }, ["UTurret"] = new[] { "turret" },
            ["EEDragon"] = new[] { "dragon" }, ["EE51Death"] = new[] { "isDeath" }, ["EE21Plant"] = new[] { "plant" },
            ["EE23PoisonPlant"] = new[] { "plant" }, ["EE25SpawnPlant"] = new[] { "plant" }, ["EE27GiantPlant"] = new[] { "plant" },
        };

        static readonly Dictionary<string, string> Tags = new Dictionary<string, string> { ["U18Bard"] = "bM" };

        public static void Clear() => cache.Clear();

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object found)) return found;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Object made;
            if (path.StartsWith("A/")) made = new AudioClip { name = name };
            else if (path.StartsWith("I/")) made = new Material { name = name };
            else
            {
                var entry = ResourceTable.Select(r => (r.Make, Match: Regex.Match(path, r.Pattern))).FirstOrDefault(r => r.Match.Success);
                made = entry.Make?.Invoke(entry.Match) ?? Make(name, 0, null);
            }
            return cache[path] = made;
        }

        public static bool IsPrefabField(string field) => PrefabFields.Contains(field);

        // The prefab of the prefab field `field` of the class `owner`.
        public static GameObject ForField(Type owner, string field)
        {
            string key = FieldPrefabs.ContainsKey(owner.Name + "." + field) || !FieldPrefabs.ContainsKey(field) ? owner.Name + "." + field : field;
            if (!cache.TryGetValue("field:" + key, out Object made))
                cache["field:" + key] = made = FieldPrefabs.TryGetValue(key, out var make) ? make() : Make(field, 0, null);
            return (GameObject)made;
        }

        // Adds the script with its class's flags and tag, and fills its fields (`part` makes the object of a
        // field that is not a prefab).
        public static MonoBehaviour Attach(GameObject g, Type type, Func<string, GameObject> part)
        {
            var script = (MonoBehaviour)g.AddComponent(type);
            if (Flags.TryGetValue(type.Name, out string[] flags))
                foreach (string flag in flags) type.GetField(flag).SetValue(script, true);
            if (Tags.TryGetValue(type.Name, out string tag)) g.tag = tag;
            if (script is Animate2Script a) a.w = 0.1f;
            Filler.Fill(script, part);
            return script;
        }

        // A part of a prefab or of a moving scene object: a child, where its parent is, without a collider.
        public static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.position = parent.transform.position;
            child.transform.parent = parent.transform;
            return child;
        }

        // The class named by the prefix and then a non-digit (U1 is U1Warrior, not U10Necromancer).
        static Type Script(string prefix) => scripts.FirstOrDefault(t => t.Name.StartsWith(prefix) && t.Name.Length > prefix.Length
            && !char.IsDigit(t.Name[prefix.Length]) && typeof(MonoBehaviour).IsAssignableFrom(t));

        // A unit or enemy; a number with no class is a blank placeholder.
        static GameObject Actor(string name, int layer, Type type) => type == null ? Make(name, 0, null) : Make(name, layer, null, type);

        static GameObject Projectile(string name, int l, int layer, string tag, bool canonBall = false)
        {
            GameObject g = Make(name, layer, tag, typeof(ProjectileScript));
            ProjectileScript p = g.GetComponent<ProjectileScript>();
            p.l = l;
            p.isCanonBall = canonBall;
            return g;
        }

        // The Cleric's heal: its box lies in front of it, not round the Cleric, who would spend it on itself.
        static GameObject Heal()
        {
            GameObject g = Projectile("heal", 9, 15, null);
            g.GetComponent<BoxCollider>().center = Vector3.right;
            return g;
        }

        static GameObject Shuriken(string name, bool up, bool down)
        {
            GameObject g = Make(name, 20, null, typeof(ShurikenScript));
            ShurikenScript s = g.GetComponent<ShurikenScript>();
            s.isUp = up;
            s.isDown = down;
            return g;
        }

        // The Viking's shout goes down the lane (ShoutScript, tag v) while its wave, a child, shows once and hides
        // (shoutt).
        static GameObject Shout()
        {
            GameObject g = Make("shout", 0, "v", typeof(ShoutScript));
            Attach(Child(g, "wave"), typeof(shoutt), part => Child(g, part));
            return g;
        }

        // A battle field: the scrolling ground and a slower layer over it; no collider, as it is never hit.
        static GameObject Field(string name)
        {
            GameObject g = Host.Prefab(name);
            g.AddComponent<ScrollScript>().speed = 0.01f;
            Child(g, name + "Sky").AddComponent<Scroll2>().speed = 0.005f;
            return g;
        }

        // A prefab with its layer, tag and scripts, and a box collider (for rays, triggers and taps) where it has a
        // script: a blank placeholder has none, so it covers nothing.
        static GameObject Make(string name, int layer, string tag, params Type[] types)
        {
            GameObject g = Host.Prefab(name);
            g.layer = layer;
            if (tag != null) g.tag = tag;
            if (types.Length > 0) g.AddComponent<BoxCollider>();
            foreach (Type type in types) Attach(g, type, part => Child(g, part));
            return g;
        }
    }
}
