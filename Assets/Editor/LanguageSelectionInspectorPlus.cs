/*
 * Replaces the default inspector for LanguageSelection with one whose drawing method is empty, so
 * no fields are shown.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor (typeof(LanguageSelection))]
public class LanguageSelectionInspectorPlus : Editor
{

	public override void OnInspectorGUI ()
	{

	}

}
