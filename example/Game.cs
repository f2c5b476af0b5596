// The player's side of the stand-in: loads a scene, turns typed commands into taps, key presses and waits, and
// tells what each changed on screen. Program reads the commands from standard input; the tests call it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Example
{
    public static class Game
    {
        public static bool Quitted { get; private set; }
        static Snapshot last, built;
        static int errorsSeen;
        static readonly HashSet<string> seen = new HashSet<string>();

        // Sets the stand-in's hooks, loads the scene and runs a frame; returns what it shows.
        public static string Start(int scene, string prefsPath)
        {
            Host.Reset();
            Prefabs.Clear();
            Host.PrefsPath = prefsPath;
            Host.SceneBuilder = n => { Scenes.Build(n); built = new Snapshot(); };
            Host.ResourceLoader = Prefabs.Load;
            Host.QuitHandler = () => Quitted = true;
            Quitted = false;
            errorsSeen = 0;
            last = new Snapshot();
            Host.LoadScene(scene);
            Host.Frame();
            return Report();
        }

        // `tap NAME`, `key KEYCODE` or `wait SECONDS`; returns what changed.
        public static string Do(string command)
        {
            string[] words = command.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return "";
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "tap" when arg.Length > 0:
                    return Tap(arg);
                case "key":
                    if (arg.Length == 1 && char.IsDigit(arg[0])) arg = "Alpha" + arg;
                    if (!Enum.TryParse(arg, true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key)) return "unknown key " + arg;
                    Host.PressKey(key);
                    return Report();
                case "wait":
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait how long? " + arg;
                    Host.Run(seconds);
                    return Report();
                default:
                    return "commands: tap NAME, key KEYCODE, wait SECONDS";
            }
        }

        // The names that the scripts give what they make: units, the turret, team icons and clones.
        static readonly Regex MadeAtRunTime = new Regex(@"^(U\d+\w*|UT|t\d+)$|\(Clone\)");

        // The shown object of that name is touched for a frame; a name that no object of the scene has had is a
        // button that the scripts know only by name, made then (one that went, such as a fallen unit, or one that
        // the scripts make, is not).
        static string Tap(string name)
        {
            List<GameObject> named = Host.Objects.Where(g => g.name == name).ToList();
            if ((named.Count > 0 || seen.Contains(name) || MadeAtRunTime.IsMatch(name)) && !named.Any(g => g.active)) return name + " is not on screen";
            GameObject target = named.Where(g => g.active).OrderBy(g => g.collider != null ? 0 : 1).FirstOrDefault();
            if (target == null)
            {
                target = Scenes.Part(name);
                last.States[target] = new State { Active = true };
            }
            Vector3 point = target.transform.position;
            string covered = "";
            if (Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(point), out RaycastHit hit, 70)
                && hit.collider.gameObject != target)
                covered = name + " is covered by " + Show(hit.collider.gameObject.name);
            Host.Touch(point);
            return string.Join("\n", new[] { covered, Report() }.Where(s => s.Length > 0));
        }

        // What changed since the last report: the scene, the camera, texts, objects shown, hidden or gone,
        // sounds and the scripts' errors.
        static string Report()
        {
            var now = new Snapshot();
            var lines = new List<string>();
            bool loaded = !ReferenceEquals(now.Camera, last.Camera);
            if (loaded)
            {
                seen.Clear();
                last = built;
            }
            seen.UnionWith(now.States.Keys.Select(g => g.name));
            if (loaded) lines.Add("scene " + Host.LoadedLevel + " loaded");
            else if (now.CameraAt != last.CameraAt) lines.Add($"camera moved to ({now.CameraAt.x:0.##}, {now.CameraAt.y:0.##})");
            foreach (var (g, state) in now.States)
            {
                bool known = last.States.TryGetValue(g, out State before);
                if (state.Text != null && state.Text != (known ? before.Text ?? "" : ""))
                    lines.Add(g.name + ": " + state.Text.Replace("\r", "").Replace("\n", " "));
            }
            // A new object shows when its parent was already there (or it has none), as `gone` tells.
            Add(lines, "shown", now.States.Where(p => p.Value.Active && (last.States.TryGetValue(p.Key, out State b)
                ? !b.Active : p.Value.Parent is null || last.States.ContainsKey(p.Value.Parent))).Select(p => p.Key.name));
            if (!loaded)
            {
                Add(lines, "hidden", now.States.Where(p => !p.Value.Active && last.States.TryGetValue(p.Key, out State b) && b.Active)
                    .Select(p => p.Key.name));
                Add(lines, "gone", last.States.Where(p => !now.States.ContainsKey(p.Key)
                    && (p.Value.Parent is null || now.States.ContainsKey(p.Value.Parent))).Select(p => p.Key.name));
            }
            Add(lines, "sound", Host.Sounds);
            Host.Sounds.Clear();
            if (errorsSeen > Host.Errors.Count) errorsSeen = 0;
            foreach (Exception e in Host.Errors.Skip(errorsSeen))
                lines.Add($"error in {e.TargetSite?.DeclaringType?.Name}.{e.TargetSite?.Name}: {e.GetType().Name}: {e.Message}");
            errorsSeen = Host.Errors.Count;
            if (Quitted) lines.Add("quit");
            last = now;
            return string.Join("\n", lines);
        }

        // "a, U1 x2": names in order, clones as their prefab's name, each once with its count.
        static void Add(List<string> lines, string what, IEnumerable<string> names)
        {
            var groups = names.Select(Show).GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key).ToList();
            if (groups.Count > 0) lines.Add(what + ": " + string.Join(", ", groups));
        }

        static string Show(string name)
        {
            while (name.EndsWith("(Clone)")) name = name.Substring(0, name.Length - "(Clone)".Length);
            return name;
        }

        struct State
        {
            public bool Active;
            public string Text;
            public GameObject Parent;
        }

        sealed class Snapshot
        {
            public readonly GameObject Camera;
            public readonly Vector3 CameraAt;
            public readonly Dictionary<GameObject, State> States = new Dictionary<GameObject, State>();

            public Snapshot()
            {
                Camera = UnityEngine.Camera.main?.gameObject;
                CameraAt = Camera != null ? Camera.transform.position : Vector3.zero;
                foreach (GameObject g in Host.Objects)
                    States[g] = new State { Active = g.active, Text = g.GetComponent<TextMesh>()?.text, Parent = g.transform.parent?.gameObject };
            }
        }
    }
}
