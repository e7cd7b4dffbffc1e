// The host: boots the build list and reads typed commands, one a line, doing the engine's and
// the editor's part (the frame loop, mouse and button presses, inspector edits).
//   dotnet run --project example [-- SCENE]
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        Boot(args.Length > 0 ? args[0] : null);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
            Do(line);
        EngineLoop.Quit();
    }

    // Loads scene 0 (Splash), then the named scene as pressing Play in it would.
    public static void Boot(string scene)
    {
        EngineLoop.Boot(Scenes.BuildList());
        if (scene != null)
            SceneManager.Load(SceneManager.IndexOf(scene));
    }

    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        int length = command == "press" ? 3 : command == "set" ? 4 : 2;
        if (command == "")
            return;
        if (!new[] { "wait", "click", "press", "set", "show" }.Contains(command) || words.Length < length)
        {
            Console.WriteLine("usage: wait SECONDS | click NAME | press OBJECT METHOD | set OBJECT FIELD VALUE | show OBJECT");
            return;
        }
        if (command == "wait")
        {
            if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                Console.WriteLine("not a number of seconds: " + words[1]);
            for (int i = 0; i < Math.Round(seconds / EngineLoop.FrameTime); i++)
                EngineLoop.Frame();
            return;
        }
        bool active = command == "click" || command == "press";
        string name = command == "show" ? string.Join(" ", words.Skip(1)) : words[1];
        GameObject target = Find(name, active);
        if (target == null)
            Console.WriteLine("no " + (active ? "active " : "") + "object " + name);
        else if (command == "click")
        {
            EngineLoop.PressMouse(target.transform.position);
            EngineLoop.Frame();
        }
        else if (command == "press")
            Press(target, words[2]);
        else if (command == "set")
            Set(target, words[2], string.Join(" ", words.Skip(3)));
        else
            Show(target);
    }

    // The first object named NAME, else the first whose name starts with it; a path such as
    // red_1/Stars/Slot2 then goes down through children of those names.
    static GameObject Find(string path, bool activeOnly)
    {
        string[] steps = path.Split('/');
        GameObject[] candidates = EngineLoop.Objects.Where(go => go.activeInHierarchy || !activeOnly).ToArray();
        GameObject found = candidates.FirstOrDefault(go => go.name == steps[0]) ?? candidates.FirstOrDefault(go => go.name.StartsWith(steps[0]));
        foreach (string step in steps.Skip(1))
            found = found == null ? null : candidates.FirstOrDefault(go => go.transform.parent == found.transform && go.name == step);
        return found;
    }

    // What a UI button's click or an animation event does.
    static void Press(GameObject target, string method)
    {
        Button button = target.GetComponent<Button>();
        MonoBehaviour script = target.GetComponents<MonoBehaviour>().FirstOrDefault(s => s.GetType().GetMethod(method, Type.EmptyTypes) != null);
        if (GameObject.Find("EventSystem") == null)
            Console.WriteLine("refused: the EventSystem is off");
        else if (button != null && !button.interactable)
            Console.WriteLine("refused: " + target.name + " is not interactable");
        else if (script == null)
            Console.WriteLine("no script on " + target.name + " has " + method);
        else
            EngineLoop.Send(script, method);
    }

    // What ticking or typing in the inspector does.
    static void Set(GameObject target, string field, string value)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            FieldInfo info = script.GetType().GetField(field);
            if (info == null)
                continue;
            Type type = info.FieldType;
            try
            {
                info.SetValue(script, type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
            {
                Console.WriteLine("not a " + type.Name + ": " + value);
            }
            return;
        }
        Console.WriteLine("no field " + field + " on " + target.name);
    }

    static void Show(GameObject target)
    {
        Transform t = target.transform;
        Console.WriteLine($"{target.name}: active {target.activeSelf}, tag {target.tag}, layer {target.layer}, position {t.position}, scale {t.localScale}");
        Console.WriteLine("  children: " + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name + (t.GetChild(i).gameObject.activeSelf ? "" : " (inactive)"))));
        foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", fields.Select(f => f.Name + "=" + Format(f.GetValue(component)))));
        }
    }

    // Unity objects by name; lists by their items.
    static string Format(object value)
    {
        if (value is UnityEngine.Object o)
            return o == null ? "null" : o.name;
        if (value is ICollection items)
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
