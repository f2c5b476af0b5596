// Unity's scenes 0 (menu), 1 (battle) and 2 (trailer), which are not in the source: the Main Camera with the
// scene's scripts, and a blank object for every part that the scripts name in a public field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        sealed class Scene
        {
            public float CameraZ;
            public (string Name, Type[] Scripts)[] Scripts = { };
            public string[] Extra = { };                       // buttons that the scripts know only by name
            public (string Child, string Parent)[] Parents = { };
            public string[] Hidden = { };                      // with their children: the scripts show them later
            public string[] HiddenOwn = { };                   // the scripts show them, but not their children
            public string[] Moving = { };                      // their parts are children that move with them
            public Action Setup = () => { };
        }

        static readonly Scene[] All =
        {
            new Scene
            {
                CameraZ = -50,
                Scripts = new[] { ("Main Camera", Types(typeof(FadeInOut), typeof(MenuScript))), ("gotT", Types(typeof(Trophyy))) },
                Parents = Under("shade2", "bConfirm3", "bConfirm4").Concat(Under("shade1", "bConfirm", "bConfirm2", "txtHP", "txtATK")).ToArray(),
                Hidden = new[]
                {
                    "bPlay", "bUnits", "bItems", "bStats", "bAchieve", "bSpell", "bBack", "arrowHelp", "gotT", "shade1", "shade2",
                    "gear", "items", "loadScreen", "bUnderworld", "bArena", "txtField", "txtInformation", "buttonGold", "ui", "ui2",
                    "AmazonUI", "GoogleUI",
                }.Concat(N("GoldProp", 24)).Concat(N("r", 7)).Concat(N("achieve", 49)).ToArray(),
            },
            new Scene
            {
                CameraZ = -30,
                Scripts = new[]
                {
                    ("Main Camera", Types(typeof(GameScript), typeof(CoinManager))), ("txtMana", Types(typeof(ManaScript))),
                    ("spawner", Types(typeof(SpawnScript))), ("timer", Types(typeof(TimeScript))), ("levelUp", Types(typeof(levelel))),
                    ("gotT", Types(typeof(Trophyy))), ("a", Types(typeof(Trophyy))), ("oldman", Types(typeof(blinkScript))),
                    ("scanner", Types(typeof(ScannerScript))), ("dragonShadow", Types(typeof(EEDragon))),
                    ("playerCastle", Types(typeof(CastleScript))), ("enemyCastle", Types(typeof(CastleScript))),
                    ("enemyGate", Types(typeof(musicScript))),
                }.Concat(N("letter", 7).Select(l => (l, Types(typeof(LetterScript))))).ToArray(),
                Extra = N("lane", 3).Concat(N("b", 19)).Concat(new[] { "ss", "bShift" }).ToArray(),
                Parents = new[] { ("txtMana", "propMana"), ("ss", "txtCant"), ("bShift", "propShift"), ("a", "Main Camera") }
                    .Concat(Under("laneMenu", N("lane", 3))).Concat(Under("teamOrganize", N("b", 19).Concat(N("bb", 20)).ToArray())).ToArray(),
                Hidden = new[]
                {
                    "arrowHelp", "unlockUnit", "talk", "bStart", "bUnits", "bPause", "box0", "box1", "box2", "defeated", "txtGameOver",
                    "txtDoubleGold", "txtGemDoubler", "txtPerfect", "victory", "gBack", "gotT", "a", "levelUp", "manaboost",
                    "curLevelObject", "laneMenu", "teamOrganize", "selected", "propMana", "propHeart", "propCoins", "propTime",
                    "txtTime", "timer", "spawner", "enemyHeart", "txtCant", "txtLevelComplete", "txtInstruction", "shade2", "shade",
                    "load", "scanner", "nuke", "dragonShadow", "txtWave", "icon4", "icon5", "icon6", "icon7",
                },
                HiddenOwn = new[] { "propShift" },
                Moving = new[] { "dragonShadow" },
                Setup = Battle,
            },
            new Scene
            {
                CameraZ = -50,
                Scripts = new[] { ("Main Camera", Types(typeof(MovieScript))) },
                Hidden = new[] { "infiniteLevels", "android", "pc", "ios", "mouth", "free", "software", "license", "concept", "title" },
            },
        };

        static Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
        static int spots;

        // Host.SceneBuilder: the stand-in holds Awake, OnEnable and Start back until this returns.
        public static void Build(int n)
        {
            Scene scene = All[n];
            objects = new Dictionary<string, GameObject>();
            spots = 0;
            var camera = new GameObject("Main Camera") { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 0, scene.CameraZ);
            camera.AddComponent<Camera>();
            objects[camera.name] = camera;
            foreach ((string name, Type[] types) in scene.Scripts)
            {
                GameObject g = Part(name);
                foreach (Type type in types)
                    Prefabs.Attach(g, type, scene.Moving.Contains(name) ? part => Prefabs.Child(g, part) : Part);
            }
            foreach (string name in scene.Extra) Part(name);
            scene.Setup();
            foreach ((string child, string parent) in scene.Parents) objects[child].transform.parent = objects[parent].transform;
            foreach (string name in scene.Hidden) objects[name].SetActiveRecursively(false);
            foreach (string name in scene.HiddenOwn) objects[name].active = false;
        }

        // The scene object of that name, made with a box collider at a spot of its own (x, y), far from the field.
        public static GameObject Part(string name)
        {
            if (objects.TryGetValue(name, out GameObject g) && g != null) return g;
            g = objects[name] = new GameObject(name);
            g.transform.position = new Vector3(20 + spots % 30 * 2, 20 + spots / 30 * 2, 0);
            spots++;
            g.AddComponent<BoxCollider>();
            return g;
        }

        // The battle field's own places: the scanner and the nuke over the whole field, the dragon coming in on
        // the middle lane, the castles at both ends of the lanes and where the enemies come in; the greyed
        // cover bb<n> of each unit button b<n> of the team page lies over it, and the mana block<n> over icon<n>.
        static void Battle()
        {
            Place("scanner", Vector3.zero, new Vector3(21, 6, 6));
            Place("nuke", Vector3.zero, new Vector3(21, 6, 6)).layer = 25;
            Place("dragonShadow", new Vector3(10, 0, 0), Vector3.one).layer = 10;
            Place("playerCastle", new Vector3(-10.5f, 0, 0), new Vector3(1, 4, 4));
            Place("enemyCastle", new Vector3(10.5f, 0, 0), new Vector3(1, 4, 4)).GetComponent<CastleScript>().enemyCastle = true;
            Place("enemyGate", new Vector3(10, 0, 0), new Vector3(1, 4, 4));
            for (int i = 0; i < 19; i++) objects["bb" + i].transform.position = objects["b" + i].transform.position + new Vector3(0, 0, -1);
            for (int i = 0; i < 4; i++) objects["block" + i].transform.position = objects["icon" + i].transform.position + new Vector3(0, 0, -1);
        }

        static GameObject Place(string name, Vector3 position, Vector3 size)
        {
            GameObject g = objects[name];
            g.transform.position = position;
            g.GetComponent<BoxCollider>().size = size;
            return g;
        }

        static Type[] Types(params Type[] types) => types;

        static IEnumerable<string> N(string name, int count) => Enumerable.Range(0, count).Select(i => name + i);

        static IEnumerable<(string, string)> Under(string parent, params string[] children) => children.Select(c => (c, parent));

        static IEnumerable<(string, string)> Under(string parent, IEnumerable<string> children) => Under(parent, children.ToArray());
    }

    // The one filler of the scripts' public fields that nothing set: a clip or material of the field's name,
    // a prefab for a field that the scripts instantiate, `t` the object's own transform, and for any other
    // GameObject, TextMesh or Transform the object that `part` gives for the name (arrays: one per element,
    // the name plus the index, for the length that the script gave the array).
    public static class Filler
    {
        static readonly Dictionary<string, string> Renamed = new Dictionary<string, string>
        {
            ["bConfirmGear"] = "bConfirm3", ["bConfirmItem"] = "bConfirm4", ["levelUW"] = "bUnderworld", ["levelArena"] = "bArena",
            ["ring"] = "r", ["unlockScreen"] = "unlockUnit", ["bReplay"] = "box0", ["bRetry"] = "box0", ["bNext"] = "box1",
            ["bMenu"] = "box2", ["bHome"] = "box2",
        };

        // Arrays that the scene holds longer than the script's own default.
        static readonly Dictionary<string, int> SceneLengths = new Dictionary<string, int> { ["achieve"] = 49 };

        public static void Fill(MonoBehaviour script, Func<string, GameObject> part)
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                string name = Renamed.TryGetValue(f.Name, out string renamed) ? renamed : f.Name;
                if (f.FieldType.IsArray && SceneLengths.TryGetValue(f.Name, out int length)) f.SetValue(script, Array.CreateInstance(f.FieldType.GetElementType(), length));
                if (f.FieldType.IsArray && f.GetValue(script) is Array array)
                {
                    for (int i = 0; i < array.Length; i++)
                        if (array.GetValue(i) == null) array.SetValue(Blank(script, f, f.FieldType.GetElementType(), name + i, part), i);
                }
                else if (f.GetValue(script) == null)
                {
                    object value = Blank(script, f, f.FieldType, name, part);
                    if (value != null) f.SetValue(script, value);
                }
            }
        }

        static object Blank(MonoBehaviour script, FieldInfo f, Type type, string name, Func<string, GameObject> part)
        {
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            if (type == typeof(Material)) return new Material { name = name };
            if (type == typeof(Transform) && f.Name == "t") return script.transform;
            if (type == typeof(GameObject) && Prefabs.IsPrefabField(f.Name)) return Prefabs.ForField(script.GetType(), f.Name);
            if (type == typeof(GameObject)) return part(name);
            if (type == typeof(Transform)) return part(name).transform;
            if (type != typeof(TextMesh)) return null;
            GameObject g = part(name);
            return g.GetComponent<TextMesh>() ?? g.AddComponent<TextMesh>();
        }
    }
}
