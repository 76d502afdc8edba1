/*
 * Empty override, so the inspector draws no fields for this component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(SetColorOnSelection))][CanEditMultipleObjects]
public class SetColorOnSelectionInspectorPlus : Editor 
{
	public override void OnInspectorGUI(){}
}
