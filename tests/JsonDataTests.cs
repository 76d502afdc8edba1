/*
 * Tests of the JsonData component. They cover loading in Awake from a file named before Awake, the
 * serial number passed to update handlers, and saving to and reloading from a file. They also
 * cover a skinned load and a component with no file at all.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class JsonDataTests
{
    // Unity sets a component's serialized fields before Awake; a subclass's constructor does here.
    class SkinsData : JsonData
    {
        SkinsData() { dataFileName = "Skins"; }
    }

    class SkinnedRootData : JsonData
    {
        SkinnedRootData() { dataFileName = "PieMenuRoot"; skinned = true; }
    }

    [Fact]
    public void LoadsOnAwakeNotifiesWithRisingSerialAndSavesToItsFile()
    {
        JsonData data = new GameObject("data").AddComponent<SkinsData>();
        // Awake has loaded once, so serial starts at 1 and the data is the Skins table with its
        // 'fancy' entry.
        Assert.Equal(1, data.serial);
        Assert.True(((Hashtable)data.GetData()).Contains("fancy"));

        List<int> serials = new List<int>();
        data.updateDataHandler += (d, obj, serial) => serials.Add(serial);
        Hashtable table = new Hashtable { { "saved", 7 } };
        data.SetData(table);
        // SetData and UpdateData each notify the handler once, with the next serial: 2, then 3.
        data.UpdateData();
        Assert.Equal(new[] { 2, 3 }, serials);

        // The file is deleted in finally, so it goes even when an assertion fails.
        string path = Path.Combine(Application.dataPath, "Resources/Config/JsonDataTestSave.json");
        try
        {
            data.dataFileName = "JsonDataTestSave";
            data.SaveData();
            data.LoadData();
            Assert.Equal(7, ((Hashtable)data.GetData())["saved"]);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void SkinnedLoadAppliesSkinsAndNoFileGivesNull()
    {
        JsonData data = new GameObject("skinned").AddComponent<SkinnedRootData>();
        Hashtable menus = (Hashtable)((Hashtable)data.GetData())["pieMenus"];
        // A skinned load drops the 'skins' key from every menu.
        foreach (Hashtable menu in menus.Values) Assert.False(menu.Contains("skins"));

        JsonData empty = new GameObject("empty").AddComponent<JsonData>();
        // With no file name nothing loads, yet serial is still 1, and SaveData does not raise it.
        Assert.Null(empty.GetData());
        Assert.Equal(1, empty.serial);
        empty.SaveData();
        Assert.Equal(1, empty.serial);
    }
}
