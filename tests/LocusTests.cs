/*
 * Tests of Locus.CreateLocus and LoadFromJson. A table whose 'type' is 'Locus' fills a new object
 * of the given name, and a table of any other type leaves the fields at their defaults.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class LocusTests
{
    [Fact]
    public void CreateLocusMakesANamedObjectLoadedFromTheTable()
    {
        // The 'odd' key has no matching field and must not stop the other keys from loading.
        Hashtable table = new Hashtable { { "type", "Locus" }, { "title", "Home" }, { "description", "Where it starts" }, { "parameters", 3 }, { "odd", 1 } };
        Locus locus = Locus.CreateLocus("home", table);
        Assert.Same(locus.gameObject, GameObject.Find("home"));
        Assert.Equal(10, locus.gameObject.layer);
        Assert.Equal("Home", locus.title);
        Assert.Equal("Where it starts", locus.description);
        Assert.Equal(3, locus.parameters);
    }

    [Fact]
    public void LoadFromJsonAppliesOnlyLocusTables()
    {
        Locus locus = Locus.CreateLocus("elsewhere", new Hashtable { { "type", "Place" }, { "title", "No" } });
        Assert.Equal(string.Empty, locus.title);
        locus.LoadFromJson("Locus", new Hashtable { { "title", "Still no" } });
        Assert.Equal(string.Empty, locus.title);
    }
}
