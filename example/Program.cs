// The program's start, playing the host's part: it starts scene 0 and reads commands from standard
// input, one a line, until the input ends or Application.Quit is called (see README.md).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Parsing and printing use the invariant culture, so "0.5" reads as one half on any machine
    /// and output always uses a dot.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    /// <summary>
    /// Show leaves out members declared on these base types, so only the component classes' own
    /// fields and properties are printed.
    /// </summary>
    static readonly Type[] Bases = { typeof(object), typeof(UnityEngine.Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

    public static void Main()
    {
        Host.SceneBuilder = Scenes.Build;
        Host.Start(0);
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Words are split on spaces with empty entries dropped, so runs of spaces are
            // harmless; blank lines and lines starting with # are skipped.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                continue;
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                // Any failure in a command, such as a missing word, a bad number or an unknown
                // name, prints its message and the loop goes on with the next line.
                Console.WriteLine(e.Message);
            }
        }
    }

    static float Number(string text) => float.Parse(text, Invariant);

    static void Run(string[] w)
    {
        switch (w[0])
        {
            // Enum.Parse is case-sensitive here, so the key must be written exactly as the KeyCode
            // member name.
            case "key": Host.Press(Enum.Parse<KeyCode>(w[1])); break;
            case "button": Host.PressButton(w[1]); break;
            case "axis": Host.Axis(w[1], Number(w[2])); break;
            case "wheel": Host.Wheel(Number(w[1])); break;
            case "wait": Host.Wait(Number(w[1])); break;
            case "call": Call(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
            case "put": Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); break;
            case "show": Show(Find(w[1])); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    /// <summary>
    /// The first object with that exact name wins; a missing one raises an error that Main prints.
    /// </summary>
    static GameObject Find(string name) =>
        Host.Objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>SendMessage, with the argument converted to the method's parameter type.</summary>
    static void Call(GameObject target, string method, string argument)
    {
        object value = null;
        if (argument != null)
        {
            // The parameter type comes from the first MonoBehaviour on the target that has a
            // one-parameter method of that name, and First throws if none has one. The text is
            // then converted, so "3" becomes an int for an int parameter.
            var m = Host.Components(target).OfType<MonoBehaviour>()
                .Select(b => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .First(x => x != null && x.GetParameters().Length == 1);
            value = Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, Invariant);
        }
        target.SendMessage(method, value, SendMessageOptions.RequireReceiver);
    }

    static void Show(GameObject g)
    {
        Console.WriteLine($"{g.name} active={g.activeSelf} position={g.transform.position}");
        foreach (var c in Host.Components(g))
        {
            var values = c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => !Bases.Contains(m.DeclaringType))
                .Select(m => m is FieldInfo f ? $"{f.Name}={Text(f.GetValue(c))}"
                    : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? $"{p.Name}={Text(p.GetValue(c))}" : null)
                .Where(s => s != null).ToList();
            if (c is Animator a)
                values.AddRange(Host.Parameters(a).Select(p => $"{p.Key}={Text(p.Value)}"));
            if (c is AudioSource s)
                values.Add("played=" + Text(Host.Played(s)));
            if (c is ParticleSystem ps)
                values.Add("emitted=" + Host.Emitted(ps));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(" ", values)}");
        }
    }

    /// <summary>
    /// Order matters: Material comes before UnityEngine.Object so a material shows its colour
    /// rather than its name, and string comes before IEnumerable so text isn't printed as a list of
    /// characters.
    /// </summary>
    static string Text(object v) => v switch
    {
        null => "null",
        Material m => m.color.ToString(),
        UnityEngine.Object o => o.name,
        string s => "\"" + s + "\"",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
        IFormattable f => f.ToString(null, Invariant),
        _ => v.ToString()
    };
}
