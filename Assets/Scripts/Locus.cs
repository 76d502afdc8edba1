/*
 * Builds scene objects from JSON hashtables: CreateLocus makes a named GameObject on objectLayer,
 * attaches a Locus and fills its fields from the table. LoadFromJson rejects tables whose type
 * entry is not "Locus", then passes each key to LoadKeyValue, which converts known keys through
 * Model and logs unknown ones.
 */
using UnityEngine;
using System.Collections;
using System;

public class Locus : MonoBehaviour {
    public String title = String.Empty;
    public String description = String.Empty;
    public System.Object parameters;
    public Texture locusTexture;
    static int objectLayer = 10;
    public static Locus CreateLocus (String id, Hashtable locusJson) {
        GameObject obj = new GameObject(id);
        obj.layer = objectLayer;
        Locus locus = obj.AddComponent<Locus>();
        locus.LoadFromJson("Locus", locusJson);
        return locus;
    }
    public void Awake () {
    }
    public void LoadFromJson (String typeName, Hashtable hashtable) {
        // The typeName argument only appears in the log message; acceptance depends on the table's
        // own type entry.
        if (!hashtable.Contains("type") || (String)hashtable ["type"] != "Locus") {
            Debug.Log("Locus LoadFromJson type " + GetType() + " got invalid typeName " + typeName);
            return;
        }
        foreach (String key in hashtable.Keys) {
            System.Object value0 = hashtable[key];
            LoadKeyValue(key, value0);
        }
    }
    public void LoadKeyValue (String key, System.Object value) {
        switch(key) {
        case "type":
            break;
        case "title":
            title = Model.ConvertToString(value);
            break;
        case "description":
            description = Model.ConvertToString(value);
            break;
        case "parameters":
            // Stored as the raw value with no conversion, unlike the other keys.
            parameters = value;
            break;
        case "locusTexture":
            locusTexture = Model.ConvertToTexture(value);
            break;
        default:
            Debug.Log ("Locus LoadKeyValue got unexpected key '" + key + "' value '" + value + "'.");
            break;
        }
    }
	
}
