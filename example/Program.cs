// The example plays the engine's part: it loads the screen named on the command line, runs the
// loop and takes typed clicks from standard input, a line each (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the example from text: Main feeds each input line to Do, which either waits, prints the
/// screen or makes a reflective call, and always ends with one frame, so effects that wait for
/// Start, Update or a coroutine only show after later lines.
/// </summary>
public static class Host
{
    /// <summary>Registers the example's scenes and loads one, with its objects started.</summary>
    public static void Start(string scene)
    {
        // Has to come before the first frame, because the engine looks the scene up in
        // Engine.Scenes only when it loads it at the end of a frame.
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The scene is built and its active objects woken at the end of the first frame; Start and
        // Update run from the second frame on.
        Engine.Frames(3);
    }

    /// <summary>One typed line, then one frame.</summary>
    public static void Do(string line)
    {
        // Splits at the first space only, so "Obj.member a b" keeps "a b" together as the values.
        string[] words = line.Trim().Split(' ', 2);
        // Failures are printed rather than thrown, so one bad line doesn't end the run; an
        // exception raised inside an invoked game method arrives wrapped in
        // TargetInvocationException and is unwrapped to show the game's own message.
        try
        {
            // Seconds become whole frames at 60 a second and are parsed with the invariant
            // culture: "wait 0.5" runs 30 frames, plus the line's own frame after. "wait" with no
            // number throws IndexOutOfRangeException, which the catch prints.
            if (words[0] == "wait") Engine.Frames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
            else if (words[0] == "screen") Screen();
            else if (words[0] != "") Click(words[0], words.Length > 1 ? words[1] : "");
        }
        catch (Exception e) { Console.WriteLine("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message); }
        // Runs after errors and empty lines too, so every input line advances at least one frame.
        Engine.Frame();
    }

    /// <summary>`object.member values`: a public method called or a field set on a component of the
    /// active object of that name (`name#2` for the second), else on the game's type of that name.</summary>
    static void Click(string target, string values)
    {
        // The last dot separates object from member: "Pin#2.locationName" gives "Pin#2" and
        // "locationName".
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("not a click: " + target);
        string name = target.Substring(0, dot), member = target.Substring(dot + 1);
        // place[1] is a 1-based count among active objects of that name, in creation order:
        // "Pin#2" takes the second. Past the last match, go is null.
        string[] place = name.Split('#');
        GameObject go = Engine.ActiveObjects.Where(o => o.name == place[0])
            .ElementAtOrDefault(place.Length > 1 ? int.Parse(place[1]) - 1 : 0);
        // With no object found, the whole name, #-suffix included, is matched against type names
        // in GameManager's assembly, and only static members are tried. Otherwise owners and types
        // stay index-aligned.
        Component[] owners = go ? go.GetComponents<Component>() : null;
        Type[] types = go ? owners.Select(o => o.GetType()).ToArray()
            : typeof(DRAVOLIN.Managers.GameManager).Assembly.GetTypes().Where(t => t.Name == name).ToArray();
        BindingFlags flags = BindingFlags.Public | (go ? BindingFlags.Instance : BindingFlags.Static);
        string[] args = values == "" ? new string[0] : values.Split(' ');
        for (int i = 0; i < types.Length; i++)
        {
            object owner = go ? owners[i] : null;
            MethodInfo[] named = types[i].GetMethods(flags).Where(m => m.Name == member).ToArray();
            // An overload is chosen by its count of space-separated values. Failing that, a method
            // taking one string gets the whole value text: "X.M a b" reaches M(string) with "a b",
            // and "X.M" reaches it with "".
            MethodInfo method = named.FirstOrDefault(m => m.GetParameters().Length == args.Length)
                ?? named.FirstOrDefault(m => m.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(string) }));
            if (method != null)
            {
                ParameterInfo[] ps = method.GetParameters();
                string[] given = ps.Length == 1 && ps[0].ParameterType == typeof(string) ? new[] { values } : args;
                method.Invoke(owner, ps.Select((p, k) => Convert(given[k], p.ParameterType)).ToArray());
                return;
            }
            // A public field is tried only when that type has no fitting method, and it gets the
            // whole value text. The first component in GetComponents order that answers wins.
            FieldInfo field = types[i].GetField(member, flags);
            if (field != null)
            {
                field.SetValue(owner, Convert(values, field.FieldType));
                return;
            }
        }
        throw new ArgumentException("nothing answers " + target);
    }

    /// <summary>
    /// Enums are parsed by member name; all other types go through Convert.ChangeType with the
    /// invariant culture, so "0.5" parses the same on any machine.
    /// </summary>
    static object Convert(string value, Type type) =>
        type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

    /// <summary>Prints the active objects with their texts, images, buttons and sounds.</summary>
    static void Screen()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale);
        // Only roots start the walk, and Print descends from each, so every shown object appears
        // once, under its parent.
        foreach (GameObject go in Engine.ActiveObjects.Where(o => !o.transform.parent)) Print(go.transform, 0);
    }

    static void Print(Transform t, int depth)
    {
        // An object switched off itself hides its whole subtree.
        if (!t.gameObject.activeSelf) return;
        string parts = string.Join(", ", t.gameObject.GetComponents<Component>().Select(Describe).Where(d => d != null));
        // Each level of depth adds two spaces of indent, so a grandchild of a root is indented
        // four.
        Console.WriteLine(new string(' ', 2 * depth) + t.gameObject.name + (parts == "" ? "" : ": " + parts));
        for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case Text t: return t.enabled ? "\"" + t.text + "\"" : "(text hidden)";
            // Image details show only when they differ from the default: a sprite when one is set,
            // the colour when not white, and the fill when below 1 (0.456 prints as "fill 0.46").
            case Image i: return !i.enabled ? "(image hidden)"
                : "image" + (i.sprite ? " " + i.sprite : "") + (i.color.Equals(Color.white) ? "" : " " + i.color) + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("F2", CultureInfo.InvariantCulture) : "");
            case Button b: return b.interactable ? "button" : "button (not interactable)";
            case AudioSource a: return "sound" + (a.isPlaying ? " playing" : "") + (a.mute ? " muted" : "") + ", played " + a.playCount;
            case Renderer r: return "lightmap " + r.lightmapIndex + " " + r.lightmapScaleOffset.x + "," + r.lightmapScaleOffset.y + "," + r.lightmapScaleOffset.z + "," + r.lightmapScaleOffset.w;
            case CoverShooter.CharacterHealth h: return "health " + h.Health;
            // Components with no case, Transform among them, give null, and Print drops them.
            default: return null;
        }
    }

    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            // Exits with 1 when no scene is given. Otherwise lines are read until end of input,
            // and the exit code is 0.
            Console.WriteLine("usage: dotnet run --project example -- <scene> (" + string.Join(", ", Scenes.Names) + ")");
            return 1;
        }
        Start(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null) Do(line);
        return 0;
    }
}
