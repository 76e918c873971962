// The start, part two: loads the scene that GameScene builds, lets it start, then runs one typed
// command a line (`#` starts a comment), each followed by one frame: wait, tap, key, click,
// slide, send, show, quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        Engine.Reset();
        GameScene.Build();
        Engine.Frame();
        string line;
        while (!Engine.quitRequested && (line = input.ReadLine()) != null)
        {
            // Anything from the first # on is dropped before splitting on spaces; "click Play  #
            // go" gives click and Play, since empty entries from repeated spaces are removed.
            var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // quit leaves before the frame that follows other commands, so it costs no frame.
            if (words[0] == "quit") break;
            // A failing command, such as a name that Find cannot match, is reported and the frame
            // still runs, so the script goes on with the next line.
            try { Command(words); }
            catch (Exception e) { Engine.Report(e); }
            Engine.Frame();
        }
    }

    static void Command(string[] words)
    {
        string name = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 per second: wait 0.5 runs 30 frames here and 31 with
                // the one Run adds; a missing number throws in float.Parse and is reported.
                for (int i = (int)Math.Round(Number(name) * 60); i > 0 && !Engine.quitRequested; i--) Engine.Frame();
                break;
            case "tap":
                // Without two coordinates the tap lands on the screen's centre; Began and Ended
                // are one frame apart, and Run adds one more frame after the release.
                var at = words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2])) : new Vector2(Screen.width / 2, Screen.height / 2);
                Engine.Touch(at, TouchPhase.Began);
                Engine.Frame();
                Engine.Touch(at, TouchPhase.Ended);
                break;
            case "key":
                Engine.Key(name);
                break;
            case "click":
                Click(name);
                break;
            case "slide":
                // Takes the first object of that name that has a Slider, throwing if none has one;
                // the new value is the third word.
                Find(name).Select(o => o.GetComponent<Slider>()).First(s => s != null).value = Number(words[2]);
                break;
            case "send":
                // Every word after the method name is joined back with single spaces into one
                // string argument; with none, null is sent.
                Find(name).First().SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "show":
                if (name == null) ShowPages();
                else ShowObject(Find(name).First());
                break;
            default:
                Engine.Print("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>Clicks the first active, interactable Button, Toggle or switch of that name.</summary>
    static void Click(string name)
    {
        // Only active objects count, and each is tried as Button, then Toggle, then switch; a
        // non-interactable button with nothing else on it falls through to the next object of that
        // name, and if none takes the click, the message is printed.
        foreach (var go in Find(name).Where(o => o.activeInHierarchy))
        {
            var button = go.GetComponent<Button>();
            var toggle = go.GetComponent<Toggle>();
            var control = go.GetComponent<SwitchAnim>();
            if (button != null && button.interactable) button.onClick.Invoke();
            else if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
            else if (control != null) control.Click();
            else continue;
            return;
        }
        Engine.Print("cannot click " + name);
    }

    static bool Shown(Page page) => page.GetComponent<Animator>().GetInteger("Action") == page.showAction;

    /// <summary>The objects at a name or a path Parent/Child; Name[i] takes the i-th of that name.</summary>
    static IEnumerable<GameObject> Find(string path)
    {
        // found starts null, so the first part searches the whole scene and each later part only
        // the direct children of the previous matches: TitlePage/Play[1] keeps the second Play
        // child; an index past the end leaves nothing and throws below.
        IEnumerable<GameObject> found = null;
        foreach (var part in path.Split('/'))
        {
            var bracket = part.IndexOf('[');
            var partName = bracket < 0 ? part : part.Substring(0, bracket);
            var candidates = (found == null ? Engine.SceneObjects : found.SelectMany(o => o.transform.Cast<Transform>().Select(t => t.gameObject)))
                .Where(o => o.name == partName);
            // ToArray fixes each step's matches, so later parts do not re-run the earlier
            // searches.
            found = bracket < 0 ? candidates.ToArray() : candidates.Skip(int.Parse(part.Substring(bracket + 1).TrimEnd(']'))).Take(1).ToArray();
        }
        if (!found.Any()) throw new ArgumentException("no object " + path);
        return found;
    }

    static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    /// <summary>
    /// The menu's pages from the bottom up (those under the top one hidden), then every Text on them
    /// or outside any page, then the stage's sky and ambient light.
    /// </summary>
    static void ShowPages()
    {
        var menu = Engine.SceneObjects.Select(o => o.GetComponent<Menu>()).First(m => m != null);
        // stackPage is private, so it is read by reflection; a Stack enumerates from the top, and
        // Reverse turns that into bottom-up order.
        var pages = ((Stack)typeof(Menu).GetField("stackPage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(menu)).Cast<Page>().Reverse().ToArray();
        foreach (var page in pages) Engine.Print("page: " + page.name + (Shown(page) ? "" : " (hidden)"));
        foreach (var go in Engine.SceneObjects.Where(o => o.activeInHierarchy))
        {
            var text = go.GetComponent<Text>();
            var page = go.GetComponentsInParent<Page>().FirstOrDefault();
            // Empty texts are skipped, as are texts on pages not in the stack; texts under no page
            // are always printed.
            if (text != null && text.text.Length > 0 && (page == null || pages.Contains(page)))
                Engine.Print(PathOf(go) + ": " + text.text.Replace("\n", " / ").TrimEnd(' ', '/'));
        }
        Engine.Print("sky: " + Format(RenderSettings.skybox, 0) + ", ambient: " + RenderSettings.ambientMode + " " + RenderSettings.ambientSkyColor);
    }

    /// <summary>One object: active or not, its transform, and its components' public fields.</summary>
    static void ShowObject(GameObject go)
    {
        var t = go.transform;
        Engine.Print(PathOf(go) + (go.activeSelf ? " active" : " inactive") + ", position " + t.position + ", rotation " + t.rotation + ", scale " + t.localScale);
        foreach (var c in go.GetComponents<Component>())
            if (!(c is Transform)) Engine.Print("  " + c.GetType().Name + " " + Fields(c, 0));
    }

    static string Fields(object o, int depth) =>
        "{" + string.Join(", ", o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.Name != "name")
            .Select(f => f.Name + "=" + Format(f.GetValue(o), depth + 1))) + "}";

    /// <summary>
    /// Case order matters: string comes before IEnumerable because a string is itself enumerable,
    /// and scene objects print only by name, so references between them cannot recurse.
    /// </summary>
    static string Format(object v, int depth)
    {
        switch (v)
        {
            case null: return "null";
            case string s: return s.Replace("\n", " / ");
            case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
            // Casting to Object uses Unity's bool conversion, so a destroyed object prints null.
            case GameObject _: case Component _: return (Object)v ? ((Object)v).name : "null";
            case Object asset: return depth > 1 ? asset.name : asset.name + " " + Fields(asset, depth);
            case UnityEventBase _: return "event";
            case IDictionary d: return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k], depth + 1))) + "}";
            case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Select(x => Format(x, depth + 1))) + "]";
        }
        var type = v.GetType();
        // Other class instances are expanded while depth is below 4; structs such as Vector3, and
        // deeper objects, print through Convert.ToString.
        return type.IsClass && depth < 4 ? Fields(v, depth) : Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
