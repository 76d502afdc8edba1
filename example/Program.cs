// The start: a console program that does the Unity host's part for the project's scripts (the
// scene, frames with the mouse, editor menu items, windows, inspectors, play mode), printing the
// stand-in's text screen and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Example
{
    public static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: play MENU X0 Y0 X1 Y1 [X Y ...] | menu PATH | window TYPE | inspect TYPE [--select N] [--parent NAME] [LABEL=VALUE ...] | playsave TYPE FIELD=VALUE [LABEL=VALUE ...]");
            return 2;
        }
        string[] rest = args.Skip(1).ToArray();
        switch (args[0])
        {
            case "play":
                float[] points = rest.Skip(1).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                Play(rest[0], points);
                break;
            case "menu":
                Menu(rest[0]);
                break;
            case "window":
                Draw((EditorWindow)EditorWindow.GetWindow(FindType(rest[0])));
                break;
            case "inspect":
                int select = 0;
                if (rest.Length > 2 && rest[1] == "--select")
                {
                    select = int.Parse(rest[2]);
                    rest = rest.Where((a, i) => i != 1 && i != 2).ToArray();
                }
                string parent = null;
                if (rest.Length > 2 && rest[1] == "--parent")
                {
                    parent = rest[2];
                    rest = rest.Where((a, i) => i != 1 && i != 2).ToArray();
                }
                Inspect(rest[0], select, rest.Skip(1).ToArray(), parent);
                break;
            case "playsave":
                PlaySaveRun(rest[0], rest[1], rest.Skip(2).ToArray());
                break;
            default:
                Console.WriteLine("unknown command " + args[0]);
                return 2;
        }
        return 0;
    }

    public static Type FindType(string name)
    {
        return typeof(PieMenuRoot).Assembly.GetTypes().Concat(typeof(Object).Assembly.GetTypes())
            .First(t => t.Name == name);
    }

    /// <summary>A new scene holding just the pie-menu root with the menus of its JSON.</summary>
    public static PieMenuRoot NewScene()
    {
        foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)))
        {
            Object.DestroyImmediate(go);
        }
        return PieMenuRoot.GetRoot();
    }

    /// <summary>Calls the method if the target has it; an exception is logged, as Unity's windows do.</summary>
    static void Call(object target, string method)
    {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        try
        {
            if (m != null) m.Invoke(target, null);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    /// <summary>One frame: Update, then OnGUI, on every live enabled behaviour.</summary>
    public static void Frame()
    {
        MonoBehaviour[] behaviours = (MonoBehaviour[])Object.FindObjectsOfType(typeof(MonoBehaviour));
        foreach (MonoBehaviour b in behaviours)
        {
            if (b && b.enabled) Call(b, "Update");
        }
        UserInput.NewPass();
        foreach (MonoBehaviour b in behaviours)
        {
            if (b && b.enabled) Call(b, "OnGUI");
        }
    }

    /// <summary>Receives the item that the pie menu selects for its subject.</summary>
    public class Subject : MonoBehaviour
    {
        public PieMenuItem selected;

        void PieMenuItemSelected(PieMenuItem item)
        {
            selected = item;
            Debug.Log("Subject " + name + " received item " + item.id);
        }
    }

    /// <summary>
    /// The mouse enters a target of the menu, presses at the first point, moves through the others
    /// and releases at the last; the screen of the frame before the release is printed.
    /// </summary>
    public static Subject Play(string menu, float[] points)
    {
        NewScene();
        GameObject target = new GameObject("Target");
        target.AddComponent<PieMenuTarget>().pieMenuId = menu;
        Subject subject = target.AddComponent<Subject>();
        target.SendMessage("OnMouseEnter");

        TextWriter screen = UserInput.screen;
        UserInput.screen = TextWriter.Null;
        Input.mouseButtons[0] = false;
        Input.mousePosition = new Vector3(points[0], points[1], 0);
        Frame();
        Input.mouseButtons[0] = true;
        for (int i = 0; i < points.Length; i += 2)
        {
            Input.mousePosition = new Vector3(points[i], points[i + 1], 0);
            if (i + 2 >= points.Length) UserInput.screen = screen;
            Frame();
        }
        UserInput.screen = TextWriter.Null;
        Input.mouseButtons[0] = false;
        Frame();
        UserInput.screen = screen;
        Console.WriteLine(subject.selected == null ? "Selected nothing." : "Selected " + subject.selected.id);
        PieMenu tracking = PieMenuRoot.GetRoot().trackingPieMenu;
        if (tracking != null) Console.WriteLine("Menu " + tracking.name + " pops up.");
        return subject;
    }

    public static void Draw(EditorWindow window)
    {
        Console.WriteLine("-- " + window.GetType().Name + " --");
        UserInput.NewPass();
        Call(window, "OnGUI");
    }

    public static void Menu(string path)
    {
        NewScene();
        EditorApplication.ExecuteMenuItem(path);
        foreach (EditorWindow window in EditorWindow.windows.ToArray())
        {
            Draw(window);
        }
    }

    /// <summary>Queues LABEL=VALUE pairs as the user's input; focus=NAME and key=KEYCODE too.</summary>
    public static void Queue(IEnumerable<string> pairs)
    {
        foreach (string pair in pairs)
        {
            int at = pair.IndexOf('=');
            string label = pair.Substring(0, at), value = pair.Substring(at + 1);
            if (label == "focus") UserInput.focus = value;
            else if (label == "key") UserInput.key = (KeyCode)Enum.Parse(typeof(KeyCode), value);
            else UserInput.Set(label, value);
        }
    }

    static string Show(object value)
    {
        if (value is System.Collections.IEnumerable && !(value is string))
        {
            return "[" + string.Join(", ", ((System.Collections.IEnumerable)value).Cast<object>().Select(Show)) + "]";
        }
        return value == null ? "null" : value.ToString();
    }

    static Dictionary<string, string> Fields(Object[] targets)
    {
        Dictionary<string, string> fields = new Dictionary<string, string>();
        for (int i = 0; i < targets.Length; i++)
        {
            foreach (FieldInfo f in targets[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                {
                    fields[targets[i].name + "." + f.Name] = Show(f.GetValue(targets[i]));
                }
            }
        }
        return fields;
    }

    /// <summary>
    /// Opens the custom editor for the first object holding a component of the type, or for that
    /// many new objects given one each (children of the object named parent, if given); draws it,
    /// gives the input, draws again, prints the changed fields and the scene GUI, and closes the editor.
    /// </summary>
    public static Editor Inspect(string typeName, int select, string[] input, string parent = null)
    {
        NewScene();
        Type type = FindType(typeName);
        Object[] targets = select == 0 ? Object.FindObjectsOfType(type).Take(1).ToArray() : new Object[0];
        if (targets.Length == 0)
        {
            targets = Enumerable.Range(1, Math.Max(1, select)).Select(i => (Object)new GameObject(typeName + " " + i).AddComponent(type)).ToArray();
            if (parent != null) foreach (Object t in targets) ((Component)t).transform.parent = GameObject.Find(parent).transform;
        }
        Selection.objects = targets.Select(t => (Object)((Component)t).gameObject).ToArray();
        Editor editor = targets.Length == 1 ? Editor.CreateEditor(targets[0]) : Editor.CreateEditor(targets);
        Console.WriteLine("-- " + editor.GetType().Name + " --");
        UserInput.NewPass();
        Call(editor, "OnInspectorGUI");
        Dictionary<string, string> before = Fields(targets);
        Queue(input);
        Console.WriteLine("-- " + editor.GetType().Name + " (with input) --");
        UserInput.NewPass();
        Call(editor, "OnInspectorGUI");
        UserInput.Clear();
        foreach (KeyValuePair<string, string> field in Fields(targets))
        {
            string old;
            if (!before.TryGetValue(field.Key, out old) || old != field.Value)
            {
                Console.WriteLine("changed " + field.Key + ": " + old + " -> " + field.Value);
            }
        }
        if (editor.GetType().GetMethod("OnSceneGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
        {
            Console.WriteLine("-- scene --");
            UserInput.NewPass();
            Call(editor, "OnSceneGUI");
        }
        Call(editor, "OnDisable");
        return editor;
    }

    static object Parse(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value);
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static List<Tuple<GameObject, Component, Dictionary<FieldInfo, object>>> sceneBackup;

    /// <summary>
    /// Unity backs the scene up when play starts and restores it when play stops: its objects keep
    /// their identity (instance IDs) and get their edit-mode values back, components added while
    /// playing go and removed ones come back.
    /// </summary>
    static void BackUpScene()
    {
        sceneBackup = new List<Tuple<GameObject, Component, Dictionary<FieldInfo, object>>>();
        foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
        {
            Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object v = f.GetValue(c);
                if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) values[f] = v is Array ? ((Array)v).Clone() : v;
            }
            sceneBackup.Add(Tuple.Create(c.gameObject, c, values));
        }
    }

    static void RestoreScene()
    {
        foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
        {
            if (!sceneBackup.Any(b => b.Item1 == c.gameObject)) Object.DestroyImmediate(c.gameObject);
            else if (!sceneBackup.Any(b => b.Item2 == c)) Object.DestroyImmediate(c);
        }
        foreach (Tuple<GameObject, Component, Dictionary<FieldInfo, object>> b in sceneBackup)
        {
            Component c = b.Item2 ? b.Item2 : b.Item1.AddComponent(b.Item2.GetType());
            foreach (KeyValuePair<FieldInfo, object> v in b.Item3) v.Key.SetValue(c, v.Value);
        }
    }

    /// <summary>Unity rebuilds the inspector when play mode changes: the old editor is destroyed.</summary>
    static Editor Reinspect(Editor old, GameObject go)
    {
        if (old != null) Object.DestroyImmediate(old);
        return Editor.CreateEditor(go.GetComponent<PlaySaveComponent>());
    }

    static void DrawInspector(Editor editor)
    {
        Console.WriteLine("-- " + editor.GetType().Name + (EditorApplication.isPlaying ? " (playing) --" : " --"));
        UserInput.NewPass();
        Call(editor, "OnInspectorGUI");
    }

    static void SetPlaying(bool playing)
    {
        EditorApplication.isPlaying = playing;
        Application.isPlaying = playing;
    }

    /// <summary>The playsave command: FIELD=VALUE is set while playing.</summary>
    public static object PlaySaveRun(string typeName, string assignment, string[] input)
    {
        Type type = FindType(typeName);
        string fieldName = assignment.Substring(0, assignment.IndexOf('='));
        FieldInfo field = type.GetField(fieldName);
        object value = field.GetValue(PlaySaveRun(type, c => field.SetValue(c, Parse(assignment.Substring(fieldName.Length + 1), field.FieldType)), input));
        Console.WriteLine(typeName + "." + fieldName + " in edit mode: " + Show(value));
        return value;
    }

    /// <summary>
    /// Plays with an object holding PlaySaveComponent and a component of the type, changes the
    /// component while playing and stops play (the scene comes back as Unity restores it),
    /// drawing the PlaySave inspector before, while and after playing; the input goes to the first
    /// of these passes that shows its control. Returns the edit-mode component.
    /// </summary>
    public static Component PlaySaveRun(Type type, Action<Component> whilePlaying, string[] input)
    {
        NewScene();
        GameObject go = new GameObject("PlaySave object");
        go.AddComponent<PlaySaveComponent>();
        go.AddComponent(type);
        Selection.objects = new Object[] { go };
        Editor editor = Reinspect(null, go);
        EditorApplication.update();
        Queue(input);
        DrawInspector(editor);

        BackUpScene();
        EditorApplication.isPlayingOrWillChangePlaymode = true;
        SetPlaying(true);
        editor = Reinspect(editor, go);
        EditorApplication.update();
        whilePlaying(go.GetComponent(type));
        EditorApplication.update();
        DrawInspector(editor);

        EditorApplication.isPlayingOrWillChangePlaymode = false;
        EditorApplication.update();
        SetPlaying(false);
        RestoreScene();
        editor = Reinspect(editor, go);
        EditorApplication.update();
        DrawInspector(editor);
        UserInput.Clear();
        return go.GetComponent(type);
    }
}
