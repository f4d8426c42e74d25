// The start program: does the engine host's part. It registers the scenes, loads "home", then plays the game from
// commands typed one a line (see README) until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Start("home");
        string line;
        // Quit is checked before each read, so no line is consumed after the game quits.
        while (!Host.Quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Host.Start(scene);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty line or a missing argument throws IndexOutOfRangeException, and a bad number or
        // unknown verb throws FormatException; both print the unknown-command line, while other
        // exceptions propagate.
        try
        {
            switch (words[0])
            {
                case "frames":
                    // 'frames 30' runs up to 30 frames, stopping early if the game quits.
                    for (int i = int.Parse(words[1]); i > 0 && !Host.Quit; i--)
                        Host.Frame();
                    break;
                case "hold": Host.Hold(words[1]); break;
                case "release": Host.Release(words[1]); break;
                // The middle words are rejoined as the axis name and the last word is the value,
                // read invariantly: 'axis Mouse X 0.5' sets 'Mouse X' to 0.5.
                case "axis": Host.Axis(string.Join(" ", words[1..^1]), float.Parse(words[^1], CultureInfo.InvariantCulture)); break;
                case "click":
                    // An unknown name prints a notice and sends nothing, but the frame still runs.
                    Find(words[1])?.SendMessage(words[2]);
                    Host.Frame();
                    break;
                case "show" when words.Length == 1:
                    Console.WriteLine($"scenes: {string.Join(", ", Host.scenes)}; timeScale {Time.timeScale}; cursor visible {Cursor.visible}");
                    break;
                case "show": Show(Find(words[1])); break;
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    static GameObject Find(string name)
    {
        // Searches every world object, inactive ones included, unlike GameObject.Find; prefabs are
        // not found.
        GameObject found = Host.objects.FirstOrDefault(g => g.name == name);
        if (found == null)
            Console.WriteLine("no object named " + name);
        return found;
    }

    static void Show(GameObject g)
    {
        if (g == null)
            return;
        Transform t = g.transform;
        Console.WriteLine($"{g.name} ({g.tag}) active {g.activeSelf}; position {t.position}; rotation {Euler(t.rotation)}; scale {t.localScale}");
        // Skip(1) drops the Transform that each GameObject adds first, which is already printed
        // above.
        foreach (Component c in g.components.Skip(1))
            Console.WriteLine("  " + c.GetType().Name + Fields(c) + (c is CanvasRenderer r ? " alpha=" + r.GetAlpha() : ""));
    }

    static string Fields(object o) => string.Concat(o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => " " + f.Name + "=" + Text(f.GetValue(o))));

    /// <summary>
    /// References print as their names or as 'destroyed'; null, strings and value types print as
    /// text; other objects print their public fields in braces, recursively.
    /// </summary>
    static string Text(object value) => value is GameObject || value is Component ? ((UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "destroyed") :
        value == null || value is string || value.GetType().IsValueType ? Convert.ToString(value ?? "null", CultureInfo.InvariantCulture) :
        (value as UnityEngine.Object)?.name + "{" + Fields(value) + " }";

    /// <summary>The rotation's Euler angles in degrees, as the engine gives them (Z, then X, then Y).</summary>
    static Vector3 Euler(Quaternion q)
    {
        // The angle is shifted into 0..360 before rounding, and a final % 360 turns a rounded 360
        // into 0: -90 degrees gives 270.
        float Degrees(double radians) => (float)Math.Round((radians * 180 / Math.PI + 360) % 360, 2) % 360;
        return new Vector3(
            Degrees(Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1))),
            Degrees(Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y))),
            Degrees(Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z))));
    }
}
