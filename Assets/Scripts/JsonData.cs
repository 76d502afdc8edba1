/*
 * Holds one JSON-derived object for a component, loading it from the named file on Awake and
 * notifying subscribers through updateDataHandler. LoadData, SetData and SaveData all end in
 * UpdateData, which raises the serial before each notification, so listeners can tell successive
 * changes apart.
 */
using UnityEngine;
using System;

public class JsonData : MonoBehaviour {

    public String dataFileName;
    public Boolean skinned = false;

    [NonSerialized]
    public System.Object data;

    [NonSerialized]
    public int serial = 0;

    public delegate void UpdateDataHandler(JsonData jsonData, System.Object obj, int serial);
    public event UpdateDataHandler updateDataHandler;

    void Awake () {
        LoadData();
    }

    public System.Object GetData () {
        return data;
    }

    public void SetData (System.Object data0) {
        data = data0;
        UpdateData();
    }

    public void UpdateData () {
        serial++;
        if (updateDataHandler != null) updateDataHandler(this, data, serial);
    }

    public void LoadData () {
        // A null or empty file name yields null data, and that still fires an update.
        SetData((dataFileName == null || dataFileName == String.Empty) ? null : skinned ? Model.LoadSkinnedJsonFile(dataFileName) : Model.LoadJsonFile(dataFileName));
    }

    public void SaveData () {
        if (dataFileName == null || dataFileName == String.Empty) return;
        Model.SaveJsonFile(dataFileName, data);
        UpdateData();
    }

}
