/*
 * Tests of the pie menu editors on the example scene. They cover the slice count field, the index
 * popups that reorder slices and items, the commands that read objects back and lay them out, the
 * slice count label, and the Bakery window. The scene text from Screen.Scene is checked for handle
 * drawings such as wire and solid discs and labels.
 */
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class PieMenuEditorTests
{
    /// <summary>
    /// Each call builds a fresh example scene, so edits in one test never reach another.
    /// </summary>
    static PieMenu MainMenu()
    {
        return Example.NewScene().FindPieMenu("main");
    }

    [Fact]
    public void ANewSliceCountCreatesSlicesAndTheSceneGUIDrawsTheRings()
    {
        PieMenu main = MainMenu();
        Editor editor = Editor.CreateEditor(main);
        // Raising the count to 6 adds slices as child objects. Lowering it to 3 keeps the first
        // three slices by id.
        Screen.Draw(editor, "Slice Count=6");
        Assert.Equal(6, main.CountSlices());
        Assert.Equal(6, main.transform.childCount);
        Screen.Draw(editor, "Slice Count=3");
        Assert.Equal(3, main.CountSlices());
        Assert.Equal(new[] { "move", "look", "use" }, Enumerable.Range(0, 3).Select(i => main.GetSlice(i).id));

        string scene = Screen.Scene(editor);
        Assert.Contains("Wire disc at (0, 0, 0) radius 40", scene);
        Assert.Contains("Label at (0, 0, 0): More", scene);
    }

    [Fact]
    public void IndexPopupsMoveSlicesAndItems()
    {
        PieMenu main = MainMenu();
        Editor editor = Editor.CreateEditor(main);
        // The slice list foldout is labelled with its count and layout, so it is opened by the
        // label '4 Slices (Plus)'.
        Screen.Draw(editor, "4 Slices (Plus)=true");
        // 'Index#2' is the second Index popup in the pass, here the one for 'look', and choosing
        // 'Index 0' moves it to the front.
        Screen.Draw(editor, "Index#2=Index 0");
        Assert.Equal(new[] { "look", "move", "use", "other" }, Enumerable.Range(0, 4).Select(i => main.GetSlice(i).id));

        PieMenuSlice move = main.GetSlice(1);
        // The item's own editor moves item 0 to index 2, which turns walk, fly, run into fly, run,
        // walk.
        Screen.Draw(Editor.CreateEditor(move.GetItem(0)), "Index=Index 2");
        Assert.Equal(new[] { "fly", "run", "walk" }, Enumerable.Range(0, 3).Select(i => move.GetItem(i).id));

        Editor sliceEditor = Editor.CreateEditor(move);
        Screen.Draw(sliceEditor, "3 Items=true");
        // The third Index popup belongs to 'run', and choosing 'Index 0' moves it from 1 to 0.
        Screen.Draw(sliceEditor, "Index#3=Index 0");
        Assert.Equal(new[] { "run", "fly", "walk" }, Enumerable.Range(0, 3).Select(i => move.GetItem(i).id));

        PieMenuItem loose = new GameObject("loose").AddComponent<PieMenuItem>();
        Editor looseEditor = Editor.CreateEditor(loose);
        // An item that is not under a slice shows no Index popup and draws nothing in the scene
        // view.
        Assert.DoesNotContain("Index", Screen.Draw(looseEditor, "Title=Loose"));
        Assert.Equal("Loose", loose.title);
        Assert.Equal("", Screen.Scene(looseEditor));
    }

    [Fact]
    public void CommandsReadTheGameObjectsBackAndLayThemOut()
    {
        PieMenu main = MainMenu();
        Transform move = main.GetSlice(0).transform, look = main.GetSlice(1).transform;
        Vector3 up = move.localPosition;
        // Swapping the first two slices' positions lets the update command sort them by where they
        // sit.
        move.localPosition = look.localPosition;
        look.localPosition = up;
        GameObject center = new GameObject("center");
        center.AddComponent<PieMenuCenter>();
        center.transform.parent = main.transform;
        Editor editor = Editor.CreateEditor(main);
        // The update command reorders the slices from their positions and takes the new
        // PieMenuCenter child as main.center.
        Screen.Draw(editor, "Command=Update pie menu from game objects.");
        Assert.Equal(new[] { "look", "move", "use", "other" }, Enumerable.Range(0, 4).Select(i => main.GetSlice(i).id));
        Assert.Same(center.GetComponent<PieMenuCenter>(), main.center);

        look.localPosition = Vector3.zero;
        // The layout command puts the moved slice back at the position worked out for its index.
        Screen.Draw(editor, "Command=Layout pie menu game objects.");
        Assert.Equal(up, look.localPosition);

        Assert.Contains("Solid disc at (0, 0, 0) radius 20", Screen.Scene(Editor.CreateEditor(main.center)));
    }

    [Fact]
    public void TheSliceCountLabelNamesTheLayout()
    {
        PieMenu main = MainMenu();
        Editor editor = Editor.CreateEditor(main);
        // The label names known layouts: 4 slices are Plus at the scene's angle and Cross at 45.
        // At 45, 8 slices are Compass. At 30, 8 have no name, 12 are Clock and 2 are Switch.
        Assert.Contains("4 Slices (Plus)", Screen.Draw(editor));
        main.initialAngle = 45;
        Assert.Contains("4 Slices (Cross)", Screen.Draw(editor));
        Assert.Contains("8 Slices (Compass)", Screen.Draw(editor, "Slice Count=8"));
        main.initialAngle = 30;
        Assert.Contains("8 Slices\n", Screen.Draw(editor));
        Assert.Contains("12 Slices (Clock)", Screen.Draw(editor, "Slice Count=12"));
        Assert.Contains("2 Slices (Switch)", Screen.Draw(editor, "Slice Count=2"));
    }

    [Fact]
    public void TheBakeryListsTheMenusSortedAndAMissingOne()
    {
        PieMenuRoot root = Example.NewScene();
        // Adds two children named 'dup', one with a PieMenu and one without.
        new GameObject("dup").transform.parent = root.transform;
        GameObject dup = new GameObject("dup");
        dup.AddComponent<PieMenu>();
        dup.transform.parent = root.transform;
        Assert.True(EditorApplication.ExecuteMenuItem("PieMenu/Bakery"));
        StringWriter screen = new StringWriter();
        UserInput.screen = screen;
        // OnGUI is called directly, so the pass is started by hand with the screen sent to a
        // writer, and the writer is reset afterwards.
        UserInput.NewPass();
        ((PieMenuBakery)EditorWindow.windows.Single(w => w is PieMenuBakery)).OnGUI();
        UserInput.screen = null;
        // Lines are trimmed and blanks dropped. The window shows the three menus sorted by name.
        string[] lines = screen.ToString().Split('\n').Select(l => l.Trim()).Where(l => l != "").ToArray();
        Assert.Equal(new[] { "v 3 Pie Menus", "dup: (missing)", "main: Main", "more: More" }, lines);
    }
}
