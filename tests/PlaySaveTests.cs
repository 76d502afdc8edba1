/*
 * Tests play-mode saving: a component changed while playing is either kept once play stops or
 * offered back for restore or discard, depending on the input given to its inspector. Console
 * output is captured in log so inspector text printed during a run can be asserted. Run uses
 * Example.PlaySaveRun to set a PieMenuSlice's distancePerItem to 5 while playing, then returns the
 * value left after play stops; 5 means the change was kept and 20 means it was dropped.
 */
using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class PlaySaveTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Captured at construction so Dispose can put the real console back.
    /// </summary>
    readonly TextWriter console = Console.Out;

    public PlaySaveTests()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // Both play flags are cleared so a failed test doesn't leave later ones in play mode.
        EditorApplication.isPlaying = Application.isPlaying = false;
    }

    static float Run(params string[] input)
    {
        return (float)Example.PlaySaveRun("PieMenuSlice", "distancePerItem=5", input);
    }

    static int Callbacks()
    {
        // Counts the registered update callbacks, with no callbacks at all giving zero, so a test
        // can check that inspector rebuilds don't pile them up.
        return EditorApplication.update == null ? 0 : EditorApplication.update.GetInvocationList().Length;
    }

    [Fact]
    public void AChangeMarkedToSaveSurvivesStoppingPlay()
    {
        int callbacks = Callbacks();
        Assert.Equal(5f, Run("PieMenuSlice=true"));
        Assert.Contains("[x] PieMenuSlice", log.ToString());
        // The run rebuilds the inspector twice; only the last one's update is left.
        Assert.Equal(callbacks + 1, Callbacks());
    }

    [Fact]
    public void SaveAllMarksTheChangesOfTheInspectedObjectOnly()
    {
        Example.NewScene();
        Editor[] editors = new[] { "a", "b" }.Select(name =>
        {
            GameObject go = new GameObject(name);
            go.AddComponent<PieMenuSlice>();
            go.AddComponent<Holder>();
            return Editor.CreateEditor(go.AddComponent<PlaySaveComponent>());
        }).ToArray();
        // The updates step through the states before play, on entering play, and after the
        // changes, matching the order of the flag changes between them.
        EditorApplication.update();
        EditorApplication.isPlayingOrWillChangePlaymode = EditorApplication.isPlaying = Application.isPlaying = true;
        EditorApplication.update();
        foreach (PieMenuSlice slice in UnityEngine.Object.FindObjectsOfType(typeof(PieMenuSlice))) slice.distancePerItem = 5;
        // Replacing the array with an empty one changes its length, so every Holder counts as
        // changed.
        foreach (Holder holder in UnityEngine.Object.FindObjectsOfType(typeof(Holder))) holder.textures = new Texture[0];
        EditorApplication.update();

        Screen.Draw(editors[0], "Save all=click");
        // Only the inspected object "a" gets its changes marked by Save all; "b" stays unchecked.
        Assert.Contains("[Don't save]", Screen.Draw(editors[0]));
        Assert.Contains("[ ] PieMenuSlice", Screen.Draw(editors[1]));

        // Play is left in two steps, first clearing the will-change flag and then isPlaying, with
        // an update after each.
        EditorApplication.isPlayingOrWillChangePlaymode = false;
        EditorApplication.update();
        EditorApplication.isPlaying = Application.isPlaying = false;
        EditorApplication.update();
        foreach (Editor editor in editors) UnityEngine.Object.DestroyImmediate(editor);
    }

    [Fact]
    public void AlwaysSaveKeepsEveryChange()
    {
        Assert.Equal(5f, Run("Always save changes=true"));
    }

    [Fact]
    public void AnUnsavedChangeIsOfferedForRestoreOrDiscard()
    {
        // Discard leaves the value from before play and logs a Restore choice; a separate run that
        // clicks Restore returns 5.
        Assert.Equal(20f, Run("Discard=click"));
        Assert.Contains("[Restore]", log.ToString());
        Assert.Equal(5f, Run("Restore=click"));
    }

    [Fact]
    public void AComponentRemovedWhilePlayingIsDropped()
    {
        Component slice = Example.PlaySaveRun(typeof(PieMenuSlice), c => { ((PieMenuSlice)c).distancePerItem = 5; UnityEngine.Object.DestroyImmediate(c); }, new[] { "PieMenuSlice=true" });
        Assert.Equal(20f, ((PieMenuSlice)slice).distancePerItem);
        // Only the text between the first "(playing)" marker and the next "-- PlaySave --" is
        // checked, so a removed component drops out of that listing.
        Assert.DoesNotContain("PieMenuSlice", log.ToString().Split("(playing)")[1].Split("-- PlaySave --")[0]);
    }

    [Fact]
    public void OnlyAComponentAddedWhilePlayingShowsTheRuntimeMessage()
    {
        PlaySaveComponent before = new GameObject("before").AddComponent<PlaySaveComponent>();
        EditorApplication.isPlaying = Application.isPlaying = true;
        PlaySaveComponent during = new GameObject("during").AddComponent<PlaySaveComponent>();
        Assert.False(before.added_runtime);
        // The runtime flag is set only on a component created while playing and is cleared again
        // once play stops.
        Assert.True(during.added_runtime);
        Assert.Contains("Cannot save", Screen.Draw(Editor.CreateEditor(during)));
        EditorApplication.isPlaying = Application.isPlaying = false;
        Assert.False(during.added_runtime);
    }

    public class Holder : MonoBehaviour
    {
        Texture[] held = { new Texture(), new Texture() };
        int[] counts = { 1, 2 };

        public Texture[] textures
        {
            // Each read returns a fresh clone, so comparing by reference would mark the property
            // as changed even when nothing changed.
            get { return (Texture[])held.Clone(); }
            set { held = value; }
        }

        public int[] numbers
        {
            get { return (int[])counts.Clone(); }
            set { counts = value; }
        }

        /// <summary>
        /// An auto-property returns the stored array itself and starts out null.
        /// </summary>
        public string[] names { get; set; }
    }

    [Fact]
    public void ArrayPropertiesCountAsChangedOnlyWhenAnElementChanges()
    {
        // With no change, the cloning getters alone don't list Holder.
        Example.PlaySaveRun(typeof(Holder), c => { }, new string[0]);
        Assert.DoesNotContain("Holder", log.ToString());
        Example.PlaySaveRun(typeof(Holder), c => ((Holder)c).textures = new[] { new Texture() }, new[] { "Discard=click" });
        Assert.Contains("[ ] Holder", log.ToString());
        // Clearing the log keeps the first run's "[ ] Holder" from satisfying the last assertion.
        log.GetStringBuilder().Clear();
        Example.PlaySaveRun(typeof(Holder), c => ((Holder)c).names = new[] { "first" }, new[] { "Discard=click" });
        Assert.Contains("[ ] Holder", log.ToString());
    }
}
