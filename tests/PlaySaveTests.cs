using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class PlaySaveTests : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    public PlaySaveTests()
    {
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        EditorApplication.isPlaying = Application.isPlaying = false;
    }

    static float Run(params string[] input)
    {
        return (float)Example.PlaySaveRun("PieMenuSlice", "distancePerItem=5", input);
    }

    [Fact]
    public void AChangeMarkedToSaveSurvivesStoppingPlay()
    {
        Assert.Equal(5f, Run("PieMenuSlice=true"));
        Assert.Contains("[x] PieMenuSlice", log.ToString());
    }

    [Fact]
    public void AlwaysSaveKeepsEveryChange()
    {
        Assert.Equal(5f, Run("Always save changes=true"));
    }

    [Fact]
    public void AnUnsavedChangeIsOfferedForRestoreOrDiscard()
    {
        Assert.Equal(20f, Run("Discard=click"));
        Assert.Contains("[Restore]", log.ToString());
        Assert.Equal(5f, Run("Restore=click"));
    }

    [Fact]
    public void AComponentRemovedWhilePlayingIsDropped()
    {
        Component slice = Example.PlaySaveRun(typeof(PieMenuSlice), c => { ((PieMenuSlice)c).distancePerItem = 5; UnityEngine.Object.DestroyImmediate(c); }, new[] { "PieMenuSlice=true" });
        Assert.Equal(20f, ((PieMenuSlice)slice).distancePerItem);
        Assert.DoesNotContain("PieMenuSlice", log.ToString().Split("(playing)")[1].Split("-- PlaySave --")[0]);
    }

    [Fact]
    public void OnlyAComponentAddedWhilePlayingShowsTheRuntimeMessage()
    {
        PlaySaveComponent before = new GameObject("before").AddComponent<PlaySaveComponent>();
        EditorApplication.isPlaying = Application.isPlaying = true;
        PlaySaveComponent during = new GameObject("during").AddComponent<PlaySaveComponent>();
        Assert.False(before.added_runtime);
        Assert.True(during.added_runtime);
        Assert.Contains("Cannot save", Screen.Draw(Editor.CreateEditor(during)));
        EditorApplication.isPlaying = Application.isPlaying = false;
        Assert.False(during.added_runtime);
    }

    public class Holder : MonoBehaviour
    {
        Texture[] held = { new Texture(), new Texture() };

        public Texture[] textures
        {
            get { return (Texture[])held.Clone(); }
            set { held = value; }
        }
    }

    [Fact]
    public void ArrayPropertiesCountAsChangedOnlyWhenAnElementChanges()
    {
        Example.PlaySaveRun(typeof(Holder), c => { }, new string[0]);
        Assert.DoesNotContain("Holder", log.ToString());
        Example.PlaySaveRun(typeof(Holder), c => ((Holder)c).textures = new[] { new Texture() }, new[] { "Discard=click" });
        Assert.Contains("[ ] Holder", log.ToString());
    }
}
