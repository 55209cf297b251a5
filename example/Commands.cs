/*
 * Runs one text command of the example player. Run splits the line into words and dispatches on
 * the first word. Each helper finds a type by its simple name in the assembly that defines Engine,
 * then reaches the scene's component of that type through Target. Calls and field writes go
 * through reflection, with text converted in the invariant culture. Run catches any exception and
 * prints its message, so after a bad line the next line still runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Object = UnityEngine.Object;

/// <summary>
/// The player's commands, one a line; README lists them. An unknown word, type or member prints one
/// line saying so.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Lets lookups see private and static members as well as public instance ones.
    /// FlattenHierarchy adds the public and protected statics declared on base classes.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    public static void Run(string line)
    {
        // Text after the first '#' is dropped, and repeated spaces give no empty words, so "frames
        // 3 # wait" yields frames and 3. A blank or comment-only line does nothing.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;

        try
        {
            // A missing argument makes words[1] or words[2] throw IndexOutOfRangeException, which
            // the catch below prints like any other error.
            switch (words[0])
            {
                case "scene": Scenes.Load(words[1]); break;
                // Each frame advances 1/60 s before time scale, so "frames 60" is one second of
                // game time. A zero or negative count runs no frame.
                case "frames": for (int i = int.Parse(words[1]); i > 0; i--) Engine.RunFrame(1 / 60f); break;
                // Held keys are released at the end of the next RunFrame, so a key is seen only if
                // a frames command follows.
                case "key": Input.Hold(Enum.Parse<KeyCode>(words[1])); break;
                case "call": Call(words[1], words.Skip(2).ToArray()); break;
                case "set": Set(words[1], words[2]); break;
                case "enter": Trigger(words[1], "OnTriggerEnter"); break;
                case "leave": Trigger(words[1], "OnTriggerExit"); break;
                case "ad": Ad(words[1]); break;
                case "show": Console.WriteLine(words[1] + " = " + Show(words[1])); break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.All)
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                default: throw new ArgumentException("unknown command: " + words[0]);
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
    }

    static Type TypeNamed(string name)
    {
        // Matches the simple name only and ignores the namespace. If two types share a name, the
        // first one GetTypes returns wins.
        return typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => t.Name == name)
            ?? throw new ArgumentException("unknown type: " + name);
    }

    // The scene's component of that type; none for an engine class with static members.
    static object Target(Type type)
    {
        // A type that is not a component gives a null target, so Call, Set and Show can then reach
        // only its static members.
        if (!typeof(Component).IsAssignableFrom(type))
            return null;
        return Object.FindObjectOfType(type) ?? throw new ArgumentException("no " + type.Name + " in this scene");
    }

    static object Convert(string text, Type type)
    {
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Call(string path, string[] args)
    {
        string[] names = path.Split('.');
        Type type = TypeNamed(names[0]);
        // Overloads are told apart only by argument count. Among overloads with the same count,
        // the first one returned is used.
        MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("unknown method: " + path + " with " + args.Length + " argument(s)");
        // Each word is converted to its parameter's type. For example, "call
        // TImerScript.ConvertSecondsToMinutes 90" passes 90 as a float.
        object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        // An exception thrown inside the method is logged by Engine.Invoke rather than reaching
        // Run's catch.
        Engine.Invoke(Target(type), method, values);
    }

    static void Set(string path, string text)
    {
        string[] names = path.Split('.');
        Type type = TypeNamed(names[0]);
        FieldInfo field = type.GetField(names[1], Members) ?? throw new ArgumentException("unknown member: " + path);
        Component target = (Component)Target(type);
        field.SetValue(target, Convert(text, field.FieldType));
        // OnValidate is sent after the write, as Unity sends it after an inspector edit, so
        // components that derive state in OnValidate refresh it.
        Engine.Send(target, "OnValidate");
    }

    static void Trigger(string typeName, string message)
    {
        Component holder = (Component)Target(TypeNamed(typeName));
        Collider truck = PlayManager.instance.playerIns.GetComponent<Collider>();
        // Every component on the holder's object gets the message with the truck's Collider, as
        // Unity delivers trigger messages. Send only finds methods whose parameter accepts a
        // Collider.
        foreach (Component component in holder.gameObject.GetComponents<Component>())
            Engine.Send(component, message, truck);
    }

    static void Ad(string state)
    {
        // "none" makes no ad ready. Any other word is parsed case-insensitively as a ShowResult,
        // as in "ad skipped". Because ready is set first, an unparsable word still leaves an ad
        // ready with the last outcome.
        Advertisement.ready = state != "none";
        if (Advertisement.ready)
            Advertisement.outcome = Enum.Parse<ShowResult>(state, true);
    }

    static object Show(string path)
    {
        string[] names = path.Split('.');
        Type type = TypeNamed(names[0]);
        object value = Target(type);
        // For example, "show FuelSystem.FuelValue" starts at the scene's FuelSystem and reads its
        // FuelValue. Fields are tried before properties.
        foreach (string name in names.Skip(1))
        {
            FieldInfo field = type.GetField(name, Members);
            PropertyInfo property = type.GetProperty(name, Members);
            if (field != null)
                value = field.GetValue(value);
            else if (property != null)
                value = property.GetValue(value);
            else
                throw new ArgumentException("unknown member: " + type.Name + "." + name);
            // The next name is looked up on the value's runtime type, or on the declared type when
            // the value is null.
            type = value?.GetType() ?? field?.FieldType ?? property.PropertyType;
        }
        return value;
    }
}
