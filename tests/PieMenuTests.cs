/*
 * Drives pie menus through simulated mouse frames and checks what they select, track and print.
 * Each test's instance redirects UserInput.screen to a private writer, so the menu text printed
 * during a test can be asserted afterwards. Mouse sets the pointer and button state and then runs
 * one Example.Frame. PopAndMove and the Example.Play sequences both press at the screen centre
 * (320, 200) and then drag from there.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PieMenuTests : IDisposable
{
    readonly StringWriter screen = new StringWriter();

    public PieMenuTests()
    {
        UserInput.screen = screen;
    }

    public void Dispose()
    {
        // xUnit builds a fresh instance per test, so the screen is unhooked and the button
        // released here; otherwise the next test would start with the button held.
        UserInput.screen = null;
        Input.mouseButtons[0] = false;
    }

    static void Mouse(float x, float y, bool down)
    {
        // Position and button must be set before the frame runs, because Frame reads them.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.mouseButtons[0] = down;
        Example.Frame();
    }

    // Pops the menu with the button down at the centre of the screen and moves to (x, y).
    static PieMenu PopAndMove(PieMenu menu, float x, float y)
    {
        // The press comes before Popup, and the later assertion on the "more" menu's position
        // shows a popped menu is centred on the press point.
        Mouse(320, 200, true);
        menu.Popup(0, false, null);
        Mouse(x, y, true);
        // The same menu is returned so each call can be chained straight into a currentItem check.
        return menu;
    }

    [Fact]
    public void ShippedJsonBuildsMenusSlicesItemsAndSkins()
    {
        PieMenuRoot root = Example.NewScene();
        Assert.Equal(new[] { "main", "more" }, root.GetPieMenuKeys().OrderBy(k => k));
        PieMenu main = root.FindPieMenu("main");
        Assert.Equal("Main", main.title);
        Assert.Equal(4, main.CountSlices());
        PieMenuSlice move = main.GetSlice(0);
        Assert.Equal("move", move.id);
        Assert.Equal(3, move.CountItems());
        // The "move" slice has three items but one is hidden, which is why ": Fly" never appears
        // on screen in the selection test.
        Assert.Equal(2, move.CountVisibleItems());
        // Slices are parented under their menu's transform.
        Assert.Same(move.transform.parent, main.transform);
        PieMenuItem drop = main.GetSlice(2).GetItem(1);
        Assert.True(drop.disabled);
        Assert.Equal("Hands are empty", drop.disabledReason);
        Assert.Equal("more", main.GetSlice(3).GetItem(0).subMenu);
        PieMenu more = root.FindPieMenu("more");
        Assert.Equal(60, more.radius);
        Assert.Equal(12, more.inactiveRadius);
        Assert.Equal(10, more.itemLabelExtraRadius);
        Assert.True(more.clockwise);
    }

    [Fact]
    public void PressDragReleaseOnATargetSelectsTheItemForTheSubject()
    {
        // The floats are x, y pairs: press at the centre, drag 30 and then 60 straight down, and
        // release at the last point.
        Example.Subject subject = Example.Play("main", new float[] { 320, 200, 320, 230, 320, 260 });
        Assert.Equal("run", subject.selected.id);
        Assert.Null(PieMenuRoot.GetRoot().trackingPieMenu);
        string shown = screen.ToString();
        Assert.Contains(": Main", shown);
        Assert.Contains(": Pick an action", shown);
        Assert.Contains(": Hands are empty", shown);
        Assert.DoesNotContain(": Fly", shown);
        Assert.EndsWith(": Run", shown.TrimEnd());
    }

    [Fact]
    public void NothingIsSelectedInsideTheInactiveRadiusOrOnADisabledItem()
    {
        // (330, 210) is about 14.1 from the centre, which this test treats as inside the inactive
        // radius, so releasing there selects nothing and ends tracking.
        Assert.Null(Example.Play("main", new float[] { 320, 200, 330, 210 }).selected);
        Assert.Null(PieMenuRoot.GetRoot().trackingPieMenu);

        PieMenu main = PopAndMove(PieMenuRoot.GetRoot().FindPieMenu("main"), 320, 140);
        Assert.Null(main.currentItem);
        // A disabled item under the pointer is reported separately and leaves currentItem null.
        Assert.Equal("drop", main.currentDisabledItem.id);
        Example.Subject subject = Example.Play("main", new float[] { 320, 200, 320, 140 });
        Assert.Null(subject.selected);
        Assert.Null(PieMenuRoot.GetRoot().trackingPieMenu);
    }

    [Fact]
    public void ASubMenuItemPopsThatMenuWhichThenSelectsOnClick()
    {
        // Releasing 30 to the left lands on an item with a subMenu, so nothing is selected and
        // "more" is popped at the same centre.
        Example.Subject subject = Example.Play("main", new float[] { 320, 200, 290, 200 });
        Assert.Null(subject.selected);
        PieMenu more = PieMenuRoot.GetRoot().trackingPieMenu;
        Assert.Equal("more", more.name);
        Assert.Equal(new Vector2(320, 200), more.position);
        Mouse(320, 250, true);
        Mouse(320, 250, false);
        Assert.Equal("save", subject.selected.id);
        Assert.Null(PieMenuRoot.GetRoot().trackingPieMenu);
    }

    [Fact]
    public void SliceChoiceFollowsInitialAngleAndDirection()
    {
        PieMenu main = Example.NewScene().FindPieMenu("main");
        // Right of centre gives "look" and left gives "more" with the default settings; turning
        // clockwise off then mirrors the order, so left gives "look".
        Assert.Equal("look", PopAndMove(main, 360, 200).currentItem.id);
        Assert.Equal("more", PopAndMove(main, 280, 200).currentItem.id);
        main.clockwise = false;
        Assert.Equal("look", PopAndMove(main, 280, 200).currentItem.id);
        main.initialAngle = 0;
        Assert.Equal("walk", PopAndMove(main, 360, 200).currentItem.id);
        Assert.Equal("take", PopAndMove(main, 280, 200).currentItem.id);
    }

    [Fact]
    public void DraggingPastTheLastItemKeepsTheLastVisibleOne()
    {
        PieMenu main = Example.NewScene().FindPieMenu("main");
        // Within a slice, distance picks the item: 40 from the centre gives "walk", while 300 is
        // past every item and settles on "run", the last visible one.
        Assert.Equal("walk", PopAndMove(main, 320, 240).currentItem.id);
        Assert.Equal("run", PopAndMove(main, 320, 500).currentItem.id);
    }

    /// <summary>
    /// Overrides Draw to count calls instead of drawing, which shows which menu is still being
    /// drawn.
    /// </summary>
    class Tracker : PieMenuTracker
    {
        public int draws;

        public override void Draw(bool drawGUI)
        {
            draws++;
        }
    }

    [Fact]
    public void ASecondPopupCancelsTheFirstWhichNoLongerDraws()
    {
        PieMenuRoot root = Example.NewScene();
        Tracker mainTracker = root.FindPieMenu("main").gameObject.AddComponent<Tracker>();
        Tracker moreTracker = root.FindPieMenu("more").gameObject.AddComponent<Tracker>();
        GameObject subject = new GameObject("subject");
        Example.Subject receiver = subject.AddComponent<Example.Subject>();
        Mouse(320, 200, true);
        // Both popups go to the same subject; the second replaces the first as the tracking menu.
        root.FindPieMenu("main").Popup(0, false, subject);
        root.FindPieMenu("more").Popup(0, false, subject);
        Assert.Equal("more", root.trackingPieMenu.name);
        Mouse(320, 250, true);
        // After one frame only the second menu has drawn, and the first menu's text is absent from
        // the screen.
        Assert.Equal(0, mainTracker.draws);
        Assert.Equal(1, moreTracker.draws);
        Assert.Contains(": Game", screen.ToString());
        Assert.DoesNotContain(": Pick an action", screen.ToString());
        Mouse(320, 250, false);
        Assert.Equal("save", receiver.selected.id);
    }
}
