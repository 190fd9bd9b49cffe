// The host's commands: each plays one input or reads the screen, and returns what it printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns one command line into an action on the running game and returns the text to print, or an
/// empty string when there is nothing to show. Run picks the command by its first word and passes
/// object names to Find. Find matches a name against the paths PathOf builds, and a #N suffix uses
/// the same numbering Screen gives world objects. Call reaches a MonoBehaviour method by reflection
/// and then calls EngineHost.Step. Argument, index and format errors come back as the returned
/// message rather than as exceptions.
/// </summary>
public static class Commands
{
    public static string Run(string line)
    {
        // Runs of spaces collapse, so "tap  Btn_Play" still splits into two words; a blank or
        // all-space line returns nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        // A missing word surfaces as IndexOutOfRangeException, a bad number as FormatException,
        // and an unknown object or method as ArgumentException; each is printed as its message,
        // while any other exception still propagates.
        try
        {
            switch (words[0])
            {
                case "wait": EngineHost.Run(Number(words[1])); return "";
                case "tap": return EngineHost.Tap(Find(words[1])) ? "tapped " + words[1] : words[1] + " does not answer a tap";
                case "drag": EngineHost.Drag(Find(words[1]), Number(words[2]), Number(words[3])); return "dragged " + words[1];
                case "collide":
                    // The strength word is optional: "collide A B" passes 1, and "collide A B 2.5"
                    // passes 2.5.
                    EngineHost.Collide(Find(words[1]), Find(words[2]), words.Length > 3 ? Number(words[3]) : 1f);
                    return "collided " + words[1] + " with " + words[2];
                case "key": EngineHost.Key(KeyCode.Escape); return "";
                case "call": return Call(words[1], words.Skip(2).ToArray());
                // With a name, show reports that one object; bare show lists the whole screen.
                case "show": return words.Length > 1 ? State(Find(words[1])) : Screen();
                case "prefs": return string.Join("\n", PlayerPrefs.All.Select(kv => kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
                case "quit": Application.Quit(); return "";
                default: return "unknown command " + words[0];
            }
        }
        catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException || ex is FormatException)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// Invariant culture keeps "0.5" meaning one half whatever the machine's locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Objects under a root named Templates are left out of every lookup and listing in this class.
    /// </summary>
    static bool IsTemplate(GameObject go) { return go.transform.root.name == "Templates"; }

    // What show lists and numbers as name#N: each active world object with a collider.
    static bool IsWorldObject(GameObject go) { return go.activeInHierarchy && !IsTemplate(go) && go.GetComponent<Collider>() != null; }

    public static string PathOf(GameObject go)
    {
        string path = go.name;
        // Builds the path from the leaf upward, so Txt_Score under MainScreen under UI yields
        // "UI/MainScreen/Txt_Score".
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    // An object by name or by the end of its path; an active one first. "#N" after it picks the Nth world object
    // that matches, as show numbers them.
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        var matches = EngineHost.LiveObjects().Where(o => !IsTemplate(o))
            .Where(o => { string p = PathOf(o); return p == parts[0] || p.EndsWith("/" + parts[0]); });
        // N counts from 1 among the matching world objects, so 0, a negative N or one past the end
        // gives null and the "no object" error, while a non-numeric N raises FormatException.
        // Without #, OrderBy is stable, so among equally active matches the first in LiveObjects
        // order wins.
        var found = parts.Length > 1 ? matches.Where(IsWorldObject).ElementAtOrDefault(int.Parse(parts[1]) - 1)
            : matches.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (found == null) throw new ArgumentException("no object " + name);
        return found;
    }

    static string Call(string target, string[] args)
    {
        // The target has the form "TypeName.Method"; without a dot, parts[1] is out of range and
        // Run prints that error.
        string[] parts = target.Split('.');
        // Takes the first MonoBehaviour whose type name matches, searching active objects before
        // inactive ones.
        var component = EngineHost.LiveObjects().Where(o => !IsTemplate(o)).OrderBy(o => o.activeInHierarchy ? 0 : 1)
            .SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (component == null) throw new ArgumentException("no live " + parts[0]);
        MethodInfo method = component.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null) throw new ArgumentException("no method " + target);
        // Each parameter takes the argument at its position, converted from text with invariant
        // culture. Too few arguments throw out of range, and extra ones are ignored.
        object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // A method with no parameters is invoked with null in place of an argument array.
        EngineHost.SafeCall(() => method.Invoke(component, values.Length == 0 ? null : values));
        EngineHost.Step();
        return "called " + target;
    }

    static bool Visible(GameObject go)
    {
        if (!go.activeInHierarchy || IsTemplate(go)) return false;
        // The object and every ancestor count: a disabled Canvas or a CanvasGroup at alpha 0
        // anywhere above it hides it.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha <= 0f) return false;
        }
        return true;
    }

    static string Screen()
    {
        var text = new StringBuilder("scene " + Application.loadedLevelName);
        foreach (GameObject go in EngineHost.LiveObjects().Where(Visible))
        {
            Text t = go.GetComponent<Text>();
            TextMesh m = go.GetComponent<TextMesh>();
            Button b = go.GetComponent<Button>();
            // Newlines in UI text are escaped so that each entry stays on one output line.
            if (t != null && t.enabled && t.text != "") text.Append("\n  " + PathOf(go) + ": \"" + t.text.Replace("\n", "\\n") + "\"");
            if (m != null && m.text != "") text.Append("\n  " + PathOf(go) + ": \"" + m.text + "\"");
            if (b != null) text.Append("\n  [button] " + PathOf(go) + (b.IsInteractable() ? "" : " (not interactable)"));
        }
        var count = new Dictionary<string, int>();
        foreach (GameObject go in EngineHost.LiveObjects().Where(IsWorldObject))
        {
            // The counter runs per object name in LiveObjects order, so two Hedgehogs print as
            // Hedgehog#1 and Hedgehog#2, which are the numbers Find accepts.
            count[go.name] = count.GetValueOrDefault(go.name) + 1;
            text.Append("\n  " + go.name + "#" + count[go.name] + " " + go.transform.position);
        }
        return text.ToString();
    }

    static string State(GameObject go)
    {
        // Produces a single line: the path and activity, then text, fill, slider value and
        // interactability for whichever components are present, then position and scale.
        var text = new StringBuilder(PathOf(go) + (go.activeInHierarchy ? " active" : " inactive"));
        Text t = go.GetComponent<Text>();
        if (t != null) text.Append(" text \"" + t.text.Replace("\n", "\\n") + "\"" + (t.enabled ? "" : " (disabled)"));
        Image image = go.GetComponent<Image>();
        if (image != null) text.Append(" fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.enabled ? "" : " (disabled)"));
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) text.Append(" value " + slider.value.ToString("0.###", CultureInfo.InvariantCulture));
        Button button = go.GetComponent<Button>();
        if (button != null) text.Append(button.IsInteractable() ? " interactable" : " not interactable");
        text.Append(" position " + go.transform.position + " scale " + go.transform.localScale);
        return text.ToString();
    }
}
