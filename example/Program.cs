// The start: opens a scene (default Opening) and reads one command a line from stdin, doing the
// engine's part on the engine stand-in: load, wait, call, click, key, axis, stick, trigger,
// collide, show, tree, scene, screen.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Loads the scene named by the first argument, or Opening, prints its scene line, then
        /// runs each stdin line until the input ends.
        /// </summary>
        public static void Main(string[] args)
        {
            // Start has to come first: Reset clears the registered scenes and Register fills them
            // again, so a load before it finds no builder.
            Commands.Start();
            Console.Write(Commands.Exec("load " + (args.Length > 0 ? args[0] : "Opening")));
            string line;
            while ((line = Console.ReadLine()) != null) Console.Write(Commands.Exec(line));
        }
    }

    public static class Commands
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>The engine afresh, with every scene and prefab of the game registered.</summary>
        public static void Start(string prefsFile = null)
        {
            Engine.Reset(prefsFile);
            Scenes.Register();
        }

        /// <summary>Runs one command; returns what it shows, and what the game wrote meanwhile.</summary>
        public static string Exec(string line)
        {
            // At most four words: the fourth keeps any spaces, so in "call GM Script.Method a b"
            // the argument is "a b"; runs of spaces count as one.
            var w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            // The game's console writes are caught in the returned text. The console is put back
            // in finally even when the command throws. An exception becomes one "error:" line,
            // such as the index error from a missing word.
            var output = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(output);
            try { output.Write(Run(w)); }
            catch (Exception e) { output.WriteLine("error: " + e.Message); }
            finally { Console.SetOut(stdout); }
            return output.ToString();
        }

        /// <summary>
        /// Invariant culture, so "0.5" reads as a half whatever the machine's locale.
        /// </summary>
        static float Num(string s) => float.Parse(s, Inv);

        static string Run(string[] w)
        {
            switch (w[0])
            {
                case "load":
                    SceneManager.LoadScene(w[1]);
                    // Frame applies a pending scene switch at its end, so with two frames the new
                    // scene's scripts can get Start and an Update before the report.
                    Engine.Frame();
                    Engine.Frame();
                    return Run(new[] { "scene" });
                case "wait":
                    // Thirty frames a second: "wait 1.5" runs 45 frames, and anything below about
                    // 1/60 s runs none. The count ignores timeScale, so at 0.5 the game time
                    // advances only 0.75 s.
                    for (int n = (int)Math.Round(Num(w[1]) * 30); n > 0; n--) Engine.Frame();
                    return "";
                case "key":
                    var key = Enum.Parse<KeyCode>(w[1], true);
                    // Any third word but down releases the key; Frame copies Keys at its start, so
                    // a change shows from the next frame.
                    if (w[2] == "down") Engine.Keys.Add(key); else Engine.Keys.Remove(key);
                    return "";
                case "axis": Engine.Axes[w[1]] = Num(w[2]); return "";
                case "stick": Engine.Stick[w[1]] = Num(w[2]); return "";
                case "screen": Screen.SetResolution(int.Parse(w[1]), int.Parse(w[2]), true); return "";
                case "scene":
                    return string.Format(Inv, "scene {0} time={1:0.##} timeScale={2:0.##} orientation={3}\n", SceneManager.GetActiveScene().name, Time.time, Time.timeScale, Screen.orientation);
                case "tree":
                    var tree = new StringBuilder();
                    // Only active roots, and Tree skips inactive children, so hidden windows do
                    // not appear.
                    foreach (var root in Engine.Objects.Where(g => g.transform.parent == null && g.activeSelf).ToArray()) Tree(root, 0, tree);
                    return tree.ToString();
            }
            // The remaining commands name an object path in the second word; Find lists active
            // matches first.
            var found = Engine.Find(w[1]);
            if (found.Length == 0) return "no object " + w[1] + "\n";
            switch (w[0])
            {
                case "show":
                    // The optional third word counts from 1: "show Text 2" shows the second match.
                    int nth = w.Length > 2 ? int.Parse(w[2]) - 1 : 0;
                    return nth < found.Length ? Show(found[nth]) : "no object " + w[1] + " " + w[2] + "\n";
                case "trigger":
                case "collide":
                    var other = Engine.Find(w[2]);
                    if (other.Length == 0) return "no object " + w[2] + "\n";
                    // Only the first match of each path takes part, then one frame runs.
                    Engine.Contact(found[0], other[0], w[0] == "trigger");
                    Engine.Frame();
                    return "";
                case "click":
                    // The index counts only active objects that have a Button, not every match.
                    var buttons = found.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToArray();
                    int index = w.Length > 2 ? int.Parse(w[2]) - 1 : 0;
                    if (index >= buttons.Length) return "no button " + w[1] + "\n";
                    // Through Engine.Run, so a script exception is written to stderr and counted
                    // instead of ending the command.
                    Engine.Run(() => { buttons[index].onClick.Invoke(); return null; });
                    Engine.Frame();
                    return "";
                case "call":
                    var name = w[2].Split('.');
                    var script = found[0].GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == name[0]);
                    // The first public method of that name is taken whatever its overloads; a
                    // third word without a dot makes name[1] throw, which shows as an error line.
                    var method = script?.GetType().GetMethods().FirstOrDefault(m => m.Name == name[1]);
                    if (method == null) return "no method " + w[2] + "\n";
                    // Every parameter receives the same fourth word converted to its type, or null
                    // when there is none: with one int parameter, "7" passes 7.
                    var args = method.GetParameters().Select(p => w.Length > 3 ? Convert.ChangeType(w[3], p.ParameterType, Inv) : null).ToArray();
                    Engine.Run(() => method.Invoke(script, args));
                    Engine.Frame();
                    return "";
            }
            return "unknown command " + w[0] + "\n";
        }

        static void Tree(GameObject g, int depth, StringBuilder sb)
        {
            var text = g.GetComponent<Text>();
            sb.Append(new string(' ', depth * 2)).Append(g.name).AppendLine(text != null ? " \"" + text.text + "\"" : "");
            for (int i = 0; i < g.transform.childCount; i++)
                if (g.transform.GetChild(i).gameObject.activeSelf) Tree(g.transform.GetChild(i).gameObject, depth + 1, sb);
        }

        static string Show(GameObject g)
        {
            var t = g.transform;
            var sb = new StringBuilder();
            sb.AppendLine($"{g.name} active={g.activeInHierarchy} tag={g.tag} position={t.position} rotation={t.rotation} scale={t.localScale}"
                + (t is RectTransform r ? " size=" + r.sizeDelta : ""));
            // Transforms are left out because the first line already shows position, rotation and
            // scale.
            foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                sb.Append("  ").Append(c.GetType().Name).Append(':');
                // Walks from the script's own type up its bases, stopping at the engine classes,
                // so inherited game fields appear but engine ones do not; static fields are
                // listed, static properties are not.
                for (var type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                {
                    var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
                    foreach (var f in type.GetFields(flags | System.Reflection.BindingFlags.Static)) sb.Append(' ').Append(f.Name).Append('=').Append(Format(f.GetValue(c)));
                    foreach (var p in type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0)) sb.Append(' ').Append(p.Name).Append('=').Append(Format(p.GetValue(c)));
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Order matters: Material comes before Object, and IDictionary and string come before
        /// IEnumerable, since a string would otherwise print as a list of characters. Floats keep
        /// up to three decimals: 1.23456 gives 1.235.
        /// </summary>
        static string Format(object v) => v switch
        {
            null => "null",
            Material m => "{mainTexture=" + Format(m.mainTexture) + ", offsets=" + Format(m.offsets) + "}",
            UnityEngine.Object o => o ? o.name : "null",
            float f => f.ToString("0.###", Inv),
            UnityEventBase e => e.listeners + " listeners",
            IDictionary d => "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + Format(d[k]))) + "}",
            string s => s,
            IEnumerable a => "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]",
            _ => Convert.ToString(v, Inv)
        };
    }
}
