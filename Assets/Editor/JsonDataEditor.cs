/*
 * Gives JsonData an inspector whose GUI method draws nothing.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(JsonData))]
public class JsonDataEditor : Editor
{
    public override void OnInspectorGUI()
    {
    }
}
