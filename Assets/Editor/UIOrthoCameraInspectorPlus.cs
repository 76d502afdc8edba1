/*
 * Replaces the default UIOrthoCamera inspector with one that draws nothing.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(UIOrthoCamera))]
[CanEditMultipleObjects]
public class UIOrthoCameraInspectorPlus : Editor
{
	public override void OnInspectorGUI()
	{
	}
}
