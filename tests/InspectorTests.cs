/*
 * Tests of the custom inspectors. They cover editing several selected objects at once, mixed
 * values, array element buttons, a sweep that draws every '*InspectorPlus' editor with its arrays
 * open, scene handles, and inspectors that draw nothing. Screens are compared as text, so the
 * assertions depend on the printed line formats such as 'Label: value' and '[Button]'.
 */
using Exception = System.Exception;
using Type = System.Type;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEditor;
using UnityEngine;
using Xunit;

public class InspectorTests
{
    /// <summary>
    /// Counts non-overlapping occurrences of text. Escaping makes characters such as '(' or '.'
    /// match literally.
    /// </summary>
    static int Count(string screen, string text)
    {
        return Regex.Matches(screen, Regex.Escape(text)).Count;
    }

    [Fact]
    public void UICameraInspectorEditsAFieldOnEverySelectedObject()
    {
        // The test expects an editor over two UICamera targets, with both inputs applied to each
        // target.
        Editor editor = Example.Inspect("UICamera", 2, new[] { "Use Mouse=false", "Tooltip Delay=2" });
        Assert.IsType<UICameraInspectorPlus>(editor);
        UICamera[] cameras = editor.targets.Cast<UICamera>().ToArray();
        Assert.Equal(2, cameras.Length);
        Assert.All(cameras, c => Assert.False(c.useMouse));
        Assert.All(cameras, c => Assert.Equal(2f, c.tooltipDelay));

        string screen = Screen.Draw(editor);
        // Each field prints once for the whole selection, not once per target.
        Assert.Equal(1, Count(screen, "Use Mouse: False"));
        Assert.Equal(1, Count(screen, "Use Touch: True"));
        Assert.Contains("(help) Whether the mouse input is used.", screen);
    }

    [Fact]
    public void DifferingValuesShowAsMixedAndAreLeftAloneByAnotherEdit()
    {
        UICamera a = new GameObject("a").AddComponent<UICamera>();
        UICamera b = new GameObject("b").AddComponent<UICamera>();
        b.tooltipDelay = 3;
        Editor editor = Editor.CreateEditor(new Object[] { a, b });
        string screen = Screen.Draw(editor, "Sticky Tooltip=false");
        // With a delay of 1 on a and 3 on b, the field shows the mixed mark '—'. Editing only
        // Sticky Tooltip leaves both delays as they were.
        Assert.Contains("Tooltip Delay: —", screen);
        Assert.False(a.stickyTooltip || b.stickyTooltip);
        Assert.Equal(1f, a.tooltipDelay);
        Assert.Equal(3f, b.tooltipDelay);
        // For two PieMenuItem targets, CreateEditor gives no editor at all.
        Assert.Null(Editor.CreateEditor(new Object[] { new GameObject().AddComponent<PieMenuItem>(), new GameObject().AddComponent<PieMenuItem>() }));

        LagPosition first = new GameObject("first").AddComponent<LagPosition>();
        LagPosition second = new GameObject("second").AddComponent<LagPosition>();
        first.updateOrder = 1;
        second.updateOrder = 2;
        // A pass with no input must keep each target's own updateOrder rather than copying one
        // over the other.
        Screen.Draw(Editor.CreateEditor(new Object[] { first, second }));
        Assert.Equal(new[] { 1, 2 }, new[] { first.updateOrder, second.updateOrder });
    }

    [Fact]
    public void LocalizationInspectorAddsDeletesAndMovesArrayElements()
    {
        Localization localization = new GameObject("localization").AddComponent<Localization>();
        TextAsset[] assets = "abc".Select(c => new TextAsset(c.ToString()) { name = c.ToString() }).ToArray();
        localization.languages = assets;
        Editor editor = Editor.CreateEditor(localization);
        // The array foldout is opened in a pass of its own before any element button is clicked.
        Screen.Draw(editor, "Languages=true");
        // Buttons are named by label, and '#n' picks the nth control of that label in a pass, as
        // UserInput.Take counts them. Plain 'D' is the first down button, so element 0 moves down
        // and 'abc' becomes 'bac'.
        Screen.Draw(editor, "D=click");
        Assert.Equal("bac", string.Concat(localization.languages.Select(l => l.name)));
        // 'U#3' is the third up button, which moves element 2 ('c') up: 'bac' becomes 'bca'.
        Screen.Draw(editor, "U#3=click");
        Assert.Equal("bca", string.Concat(localization.languages.Select(l => l.name)));
        // '-#2' removes the second element: 'bca' becomes 'ba'.
        Screen.Draw(editor, "-#2=click");
        Assert.Equal("ba", string.Concat(localization.languages.Select(l => l.name)));
        // '+' adds an element holding the same asset as the last one, so 'ba' becomes 'baa'.
        string screen = Screen.Draw(editor, "+=click");
        Assert.Equal("baa", string.Concat(localization.languages.Select(l => l.name)));
        Assert.Contains("Element 2: a", screen);
    }

    [Fact]
    public void EveryInspectorDrawsEmptyArraysAndEndsItsLayoutGroups()
    {
        List<string> faults = new List<string>();
        // Each type whose name ends in 'InspectorPlus' is paired with the component named by the
        // rest of its name, which Example.FindType finds.
        foreach (Type editorType in typeof(UICameraInspectorPlus).Assembly.GetTypes().Where(t => t.Name.EndsWith("InspectorPlus")))
        {
            Component component = new GameObject("inspected").AddComponent(Example.FindType(editorType.Name.Replace("InspectorPlus", "")));
            List<string> openArrays = new List<string>();
            SerializedProperty p = new SerializedObject(component).GetIterator();
            // Walks the visible serialized properties, entering children only on the first step,
            // and queues every array's foldout as open. Strings are skipped because a serialized
            // string also reports itself as an array.
            for (bool enter = true; p.NextVisible(enter); enter = false)
            {
                if (p.isArray && p.propertyType != SerializedPropertyType.String) openArrays.Add(p.displayName + "=true");
            }
            // Faults are collected rather than asserted one by one, so a single run reports every
            // inspector that fails.
            try
            {
                Screen.Draw(Editor.CreateEditor(component), openArrays.ToArray());
                // openGroups counts layout groups begun and not ended in the pass. A nonzero count
                // is a fault even when nothing threw.
                if (UserInput.openGroups != 0) faults.Add(editorType.Name + ": " + UserInput.openGroups + " layout groups left open");
            }
            catch (Exception e)
            {
                faults.Add(editorType.Name + ": " + e.GetType().Name);
            }
        }
        Assert.True(faults.Count == 0, string.Join("\n", faults));
    }

    [Fact]
    public void SceneHandlesWriteOnlyWhenMovedAsAnUndoStepAndKeepOffsetsRelative()
    {
        UIButtonOffset button = new GameObject("button").AddComponent<UIButtonOffset>();
        button.transform.position = new Vector3(1, 0, 0);
        button.hover = new Vector3(0, 2, 0);
        Editor editor = Editor.CreateEditor(button);
        // A scene pass with no handle input must leave hover unchanged.
        Screen.Scene(editor);
        Assert.Equal(new Vector3(0, 2, 0), button.hover);

        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter log = new System.IO.StringWriter();
        // The undo record is printed to the console, so standard output is captured and then
        // restored in finally, even if Scene throws.
        System.Console.SetOut(log);
        // The handle sits at position plus hover, (1,2,0). Moving it to (1,3,0) stores the offset
        // relative to the position, (0,3,0).
        try { Screen.Scene(editor, "PositionHandle=1,3,0"); }
        finally { System.Console.SetOut(console); }
        Assert.Equal(new Vector3(0, 3, 0), button.hover);
        Assert.Contains("Undo recorded: Change hover", log.ToString());

        TweenRotation tween = new GameObject("tween").AddComponent<TweenRotation>();
        tween.from = new Vector3(0, 0, -90);
        Screen.Scene(Editor.CreateEditor(tween));
        // A rotation handle drawn without input must leave the -90 angle exactly as it was set.
        Assert.Equal(new Vector3(0, 0, -90), tween.from);
    }

    [Fact]
    public void JsonDataInspectorShowsNoFields()
    {
        Editor editor = Editor.CreateEditor(new GameObject("data").AddComponent<JsonData>());
        Assert.IsType<JsonDataEditor>(editor);
        // JsonDataEditor prints no lines, so the screen text is empty. NGUIDebug's editor prints
        // nothing either.
        Assert.Equal("", Screen.Draw(editor));
        Assert.Equal("", Screen.Draw(Editor.CreateEditor(new GameObject("debug").AddComponent<NGUIDebug>())));
    }
}
