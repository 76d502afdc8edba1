/*
 * Tests of Model's static helpers and its load and save hooks: skin binding and merging over the
 * shipped config, value conversions, reflection-based key loading, and round trips of JSON text
 * and files. The assembly attribute turns off parallel runs, because the tests share static state
 * such as UserInput and config files on disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ModelTests
{
    /// <summary>
    /// Takes key, value pairs, so the argument count must be even.
    /// </summary>
    static Hashtable Table(params object[] pairs)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
        return h;
    }

    [Fact]
    public void SkinnedLoadBindsParentsFromTheShippedConfig()
    {
        // The shipped 'fancy' skin arrives already bound, with its 'parents' key removed.
        Hashtable fancy = (Hashtable)Model.skins["fancy"];
        Assert.False(fancy.Contains("parents"));
        Assert.Equal(60, fancy["radius"]);
        Assert.Equal(12, fancy["inactiveRadius"]);
        Assert.Equal(16, fancy["centerTextureSize"]);

        Hashtable root = (Hashtable)Model.LoadSkinnedJsonFile("PieMenuRoot");
        Hashtable menus = (Hashtable)root["pieMenus"];
        Hashtable skinned = null;
        foreach (Hashtable menu in menus.Values)
        {
            // The menu with itemLabelExtraRadius is taken as the skinned one. It must have gained
            // inactiveRadius 12 and lost its 'skins' key.
            if (menu.Contains("itemLabelExtraRadius")) skinned = menu;
        }
        Assert.NotNull(skinned);
        Assert.False(skinned.Contains("skins"));
        Assert.Equal(12, skinned["inactiveRadius"]);
    }

    [Fact]
    public void BindSkinLetsTheLastParentAndTheSkinsOwnValuesWin()
    {
        // Skin c names parents a and b, with a double space and an unknown name among them. Skins
        // x and y name each other as parents.
        Hashtable skins = Table(
            "a", Table("k", "a", "onlyA", 1),
            "b", Table("k", "b"),
            "c", Table("parents", "a  b missing", "own", "c", "empty", null),
            "x", Table("parents", "y", "k", "x"),
            "y", Table("parents", "x", "fromY", true));
        ((Hashtable)skins["a"])["empty"] = "filled";
        Model.BindSkins(skins);
        Hashtable c = (Hashtable)skins["c"];
        // Parents apply in order, so the later b's 'k' wins over a's. Keys only a has still
        // arrive, c's own values win, and c's null 'empty' takes a's 'filled'.
        Assert.Equal("b", c["k"]);
        Assert.Equal(1, c["onlyA"]);
        Assert.Equal("c", c["own"]);
        Assert.Equal("filled", c["empty"]);
        // The cycle x -> y -> x ends and each side gets the other's keys.
        Assert.Equal(true, ((Hashtable)skins["x"])["fromY"]);
        Assert.Equal("x", ((Hashtable)skins["y"])["k"]);
    }

    [Fact]
    public void SkinJsonMergesNamedSkinsIntoNestedTablesWithoutOverwriting()
    {
        Hashtable inner = Table("skins", "plain menu", "radius", 5, "nothing", null);
        object[] json = new object[] { Table("list", new object[] { inner }), null, 3 };
        // SkinJson walks arrays and nested tables, passing over null and plain values. It merges
        // the 'plain' and 'menu' skins into the table that has a 'skins' key. Keys already there
        // keep their values, including the null 'nothing', and the 'skins' key is removed.
        Model.SkinJson(json);
        Assert.False(inner.Contains("skins"));
        Assert.Equal(5, inner["radius"]);
        Assert.Null(inner["nothing"]);
        Assert.Equal(90, inner["initialAngle"]);
        Assert.Equal(16, inner["centerTextureSize"]);
    }

    [Fact]
    public void ConversionsFollowTheirStatedRules()
    {
        // Fractions are cut toward zero, an unparsable string gives 0 and true gives 1. A long is
        // rejected with InvalidCastException.
        Assert.Equal(2, Model.ConvertToInt32(2.9));
        Assert.Equal(-2, Model.ConvertToInt32(-2.9f));
        Assert.Equal(0, Model.ConvertToInt32("x"));
        Assert.Equal(1, Model.ConvertToInt32(true));
        Assert.Throws<InvalidCastException>(() => Model.ConvertToInt32(5L));
        Assert.Equal(0f, Model.ConvertToSingle("nope"));
        // A float cannot hold 16777217 exactly, so the double conversion must not pass through
        // one.
        Assert.Equal(16777217d, Model.ConvertToDouble(16777217));
        // 'Yes' counts as true, 'on' does not, and any other object gives false.
        Assert.True(Model.ConvertToBool("Yes"));
        Assert.False(Model.ConvertToBool("on"));
        Assert.False(Model.ConvertToBool(new object()));
        // Colors are comma lists. Three parts give alpha 1, a bad fourth part counts as missing,
        // and fewer than three give black. ConvertColorToString keeps all four channels for the
        // round trip.
        Assert.Equal(new Color(1, 0, 0, 1), Model.ConvertToColor("1,0,0"));
        Assert.Equal(new Color(0, 1, 0, 1), Model.ConvertToColor("0,1,0,x"));
        Assert.Equal(Color.black, Model.ConvertToColor("1,0"));
        Assert.Equal(new Color(1, 0.5f, 0, 0.25f), Model.ConvertToColor(Model.ConvertColorToString(new Color(1, 0.5f, 0, 0.25f))));
        // Array items that do not parse, or are empty, become 0.
        Assert.Equal(new[] { 1, 0, 3 }, Model.ConvertToInt32Array("1,x,3"));
        Assert.Equal(new[] { 0.5f, 0f, 2f }, Model.ConvertToSingleArray("0.5,,2"));
        Assert.Equal(new[] { "a", "b" }, Model.ConvertToStringArray(new object[] { "a", "b" }));
        // Curve keys are ';'-separated 'time,value' pairs. A bad pair is dropped, and an empty
        // string gives null.
        AnimationCurve curve = Model.ConvertToCurve("0,0;bad;1,1");
        Assert.Equal(2, curve.length);
        Assert.Equal("0,0;1,1", Model.ConvertCurveToString(curve));
        Assert.Null(Model.ConvertToCurve(""));
        Assert.Equal(PieMenu.ItemLabelJustification.Left, Model.ConvertToEnum<PieMenu.ItemLabelJustification>("Left"));
        // An unknown enum name throws ArgumentException rather than giving a default.
        Assert.Throws<ArgumentException>(() => Model.ConvertToEnum<PieMenu.ItemLabelJustification>("Up"));
        Assert.Null(Model.ConvertToGameObject("no such object"));
        // A null array gives an empty array, not null.
        Assert.Empty(Model.ConvertToHashtableArray(null));
    }

    /// <summary>
    /// Fields of four kinds that LoadKey is tried against, set by name.
    /// </summary>
    public class Keys
    {
        public float f;
        public string s = "set";
        public object o;
        public int i;
    }

    [Fact]
    public void LoadKeyAcceptsOnlyTheConversionsItKnows()
    {
        Keys k = new Keys();
        // A double fits the float field, but an int is refused and leaves 1.5 in place.
        Assert.True(Model.LoadKey(k, "f", 1.5));
        Assert.Equal(1.5f, k.f);
        Assert.False(Model.LoadKey(k, "f", 2));
        Assert.Equal(1.5f, k.f);
        // Null fits the string field, and 3 does not. Any value fits the object field. The int
        // field refuses 3, and an unknown field name gives false.
        Assert.True(Model.LoadKey(k, "s", null));
        Assert.Null(k.s);
        Assert.False(Model.LoadKey(k, "s", 3));
        Assert.True(Model.LoadKey(k, "o", new object[0]));
        Assert.False(Model.LoadKey(k, "i", 3));
        Assert.False(Model.LoadKey(k, "missing", "x"));
    }

    /// <summary>
    /// Records each hook call so the order in LoadFromJson and SaveToJson can be checked.
    /// OnBeforeSaveToJson adds a null 'name' key that the save then fills.
    /// </summary>
    class Recorder : Model
    {
        public List<string> calls = new List<string>();
        public override void OnBeforeLoadFromJson(Hashtable h) { calls.Add("before"); }
        public override void LoadKeyValue(string key, object value) { calls.Add(key); }
        public override void OnAfterLoadFromJson(Hashtable h) { calls.Add("after"); }
        public override void OnBeforeSaveToJson(Hashtable h) { h["name"] = null; calls.Add("saveBefore"); }
        public override object SaveKeyValue(string key) { calls.Add("save " + key); return key.ToUpper(); }
        public override void OnAfterSaveToJson(Hashtable h) { calls.Add("saveAfter " + h["name"]); }
    }

    [Fact]
    public void LoadAndSaveHooksRunInOrder()
    {
        Recorder r = new Recorder();
        // A table whose 'type' differs from the given name is ignored, and no hook is called.
        r.LoadFromJson("Thing", Table("type", "Other", "a", 1));
        Assert.Empty(r.calls);
        r.LoadFromJson("Thing", Table("type", "Thing"));
        // Keys load between the before and after hooks, 'type' included.
        Assert.Equal(new[] { "before", "type", "after" }, r.calls);

        r.calls.Clear();
        // SaveKeyValue runs for 'type' and for the 'name' added by the before hook, so the after
        // hook sees 'NAME'. With the after hook at calls[3], exactly two keys were saved; their
        // order is not fixed, so Contains is used.
        Hashtable saved = r.SaveToJson("Thing");
        Assert.Equal("TYPE", saved["type"]);
        Assert.Equal("NAME", saved["name"]);
        Assert.Equal("saveBefore", r.calls[0]);
        Assert.Equal("saveAfter NAME", r.calls[3]);
        Assert.Contains("save type", r.calls);
    }

    [Fact]
    public void JsonToHashtableLogsBadTextAndReadsNumbersByKind()
    {
        // Cut-off text gives null, and a JSON array at the top level throws InvalidCastException
        // instead of giving a table.
        Assert.Null(Model.JsonToHashtable("{ \"a\": "));
        Assert.Throws<InvalidCastException>(() => Model.JsonToHashtable("[1, 2]"));
        // Whole numbers read as int, or as long once past the int range. Numbers with a fraction
        // read as double, and arrays become object[].
        Hashtable h = Model.JsonToHashtable("{ \"i\": 3, \"d\": 1.5, \"big\": 5000000000, \"list\": [true, null] }");
        Assert.IsType<int>(h["i"]);
        Assert.IsType<double>(h["d"]);
        Assert.IsType<long>(h["big"]);
        Assert.Equal(new object[] { true, null }, (object[])h["list"]);
        Assert.Null(Model.LoadJsonFile("NoSuchFile"));
    }

    [Fact]
    public void SaveJsonFileIsReadBackByLoad()
    {
        string path = Path.Combine(Application.dataPath, "Resources/Config/ModelTestSave.json");
        try
        {
            // The float 0.25 reads back as the double 0.25. A path through missing folders returns
            // false instead of throwing.
            Assert.True(Model.SaveJsonFile("ModelTestSave", Table("n", 2, "f", 0.25f, "a", new object[] { "x", false })));
            Hashtable h = (Hashtable)Model.LoadJsonFile("ModelTestSave");
            Assert.Equal(2, h["n"]);
            Assert.Equal(0.25, h["f"]);
            Assert.Equal(new object[] { "x", false }, (object[])h["a"]);
            Assert.False(Model.SaveJsonFile("no/such/folder/x", h));
        }
        finally
        {
            File.Delete(path);
        }
    }
}
