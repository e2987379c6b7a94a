// The commands of the start, one a line; paths are object names from the root joined by '/', in
// double quotes where a name holds a space.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
    /// <summary>
    /// A command given too few words fails when its missing word is read, with an
    /// ArgumentOutOfRangeException that the read loop in Program prints like any other error.
    /// </summary>
    public static void Run(string line)
    {
        // A word is a double-quoted run or a run of non-spaces, with its quotes then trimmed: set
        // "Main Camera" Camera.depth 2 gives set, Main Camera, Camera.depth and 2.
        List<string> words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToList();
        if (words.Count == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            // Passes no event data and runs no frame, unlike mouse, touch and key.
            case "click": Find(words[1]).GetComponent<Button>().OnPointerClick(null); break;
            case "call": Call(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
            case "set": Set(Find(words[1]), words[2], words[3]); break;
            case "active": Find(words[1]).SetActive(bool.Parse(words[2])); break;
            case "mouse":
                // The word's index minus one gives the button: up is -1, move 0, down 1; any other
                // word gives -2 and is rejected.
                int button = Array.IndexOf(new[] { "up", "move", "down" }, words[1]) - 1;
                if (button < -1) throw new ArgumentException("mouse down|move|up X Y");
                Engine.Mouse(new Vector2(Number(words[2]), Number(words[3])), button);
                Engine.RunFrame();
                break;
            case "touch":
                var fingers = new List<Touch>();
                // Each finger takes three words, X, Y and a TouchPhase name; a trailing group of
                // fewer than three is dropped, so touch 10 20 Began 30 40 makes one finger.
                for (int i = 1; i + 2 < words.Count; i += 3)
                    fingers.Add(new Touch { position = new Vector2(Number(words[i]), Number(words[i + 1])), phase = Enum.Parse<TouchPhase>(words[i + 2]) });
                Engine.Touches(fingers.ToArray());
                Engine.RunFrame();
                break;
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(words[1])); Engine.RunFrame(); break;
            // Runs at most N frames and stops as soon as a frame requests quit; zero or a negative
            // count runs none.
            case "frames": for (int i = int.Parse(words[1]); i > 0 && !Engine.quitRequested; i--) Engine.RunFrame(); break;
            case "show": Console.Write(Show(Find(words[1]))); break;
            case "quit": Engine.quitRequested = true; break;
            default: throw new ArgumentException("Unknown command " + words[0]);
        }
    }

    /// <summary>
    /// The first name is matched against the roots and each later name against the direct children
    /// of the object found so far, first match winning where names repeat; a name that holds '/'
    /// cannot be reached.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = Engine.roots.FirstOrDefault(r => r.name == names[0]);
        for (int i = 1; i < names.Length && found != null; i++)
            found = found.transform.Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == names[i]);
        if (found == null) throw new ArgumentException("No object " + path);
        return found;
    }

    // A button's wired call: the method's answer is printed.
    static void Call(GameObject go, string member, string[] args)
    {
        string name;
        Component target = Part(go, member, out name);
        // Takes the first public instance method of that name whose required parameters are no
        // more than the words given and whose parameters in all are no fewer; among overloads that
        // both fit, reflection's order decides.
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && args.Length <= m.GetParameters().Length);
        if (method == null) throw new ArgumentException("No method " + member);
        // Each word is converted to its parameter's type by Value, and parameters past the given
        // words take their declared defaults.
        object answer = method.Invoke(target, method.GetParameters().Select((p, i) => i < args.Length ? Value(args[i], p.ParameterType) : p.DefaultValue).ToArray());
        if (method.ReturnType != typeof(void)) Console.WriteLine(Text(answer));
    }

    // As the inspector sets a field or property.
    static void Set(GameObject go, string member, string value)
    {
        string name;
        Component target = Part(go, member, out name);
        // A public field wins over a property of the same name; a read-only property or an unknown
        // name throws below.
        FieldInfo field = target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance);
        PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        if (field != null) field.SetValue(target, Value(value, field.FieldType));
        else if (property != null && property.CanWrite) property.SetValue(target, Value(value, property.PropertyType));
        else throw new ArgumentException("No member " + member);
    }

    static Component Part(GameObject go, string member, out string name)
    {
        // CanvasScaler.referenceResolution splits at the first dot into the type CanvasScaler and
        // the name referenceResolution; with no dot, Substring throws. The type must be the
        // component's own class name, not a base class, and the first such component is used.
        string typeName = member.Split('.')[0];
        name = member.Substring(typeName.Length + 1);
        Component part = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName);
        if (part == null) throw new ArgumentException(go.name + " has no " + typeName);
        return part;
    }

    // Ints, floats, bools, strings, enum names, and vectors as x,y or x,y,z.
    static object Value(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        // 1.5,2 gives Vector2(1.5, 2), or Vector3(1.5, 2, 0) where z is left out; fewer than two
        // numbers fail on the index.
        float[] v = type == typeof(Vector2) || type == typeof(Vector3) ? text.Split(',').Select(Number).ToArray() : null;
        if (type == typeof(Vector2)) return new Vector2(v[0], v[1]);
        if (type == typeof(Vector3)) return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
        // The invariant culture means 0.5 needs a point whatever the locale.
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    // The object's active state, its children, and each component's public fields and properties.
    public static string Show(GameObject go)
    {
        var text = new StringBuilder();
        text.AppendLine(go.name + ": activeSelf " + go.activeSelf + ", activeInHierarchy " + go.activeInHierarchy);
        text.AppendLine("  children: " + string.Join(", ", go.transform.Cast<Transform>().Select(t => t.name)));
        foreach (Component c in go.GetComponents<Component>())
        {
            text.AppendLine("  " + c.GetType().Name);
            // Members declared on Object or Component themselves are left out, but members of
            // other base classes still show; indexers are skipped because they need arguments.
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                if ((m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0) && m.DeclaringType != typeof(Object) && m.DeclaringType != typeof(Component))
                    text.AppendLine("    " + m.Name + " = " + Read(c, m));
        }
        return text.ToString();
    }

    static string Read(Component c, MemberInfo m)
    {
        // A throwing getter arrives wrapped by reflection and prints as its exception's type name,
        // so the rest of the listing goes on.
        try { return Text(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)); }
        catch (TargetInvocationException e) { return "(" + e.InnerException.GetType().Name + ")"; }
    }

    // Objects by name (unnamed ones by type), lists with their items.
    public static string Text(object value)
    {
        if (value == null) return "null";
        if (value is Object o) return o.name == "" ? "(" + o.GetType().Name + ")" : o.name;
        // Strings are tested before IEnumerable; otherwise a string would print as a list of its
        // characters.
        if (value is string s) return s;
        if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
