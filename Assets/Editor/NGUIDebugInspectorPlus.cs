/*
 * Empty override, so the inspector draws no fields for this component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(NGUIDebug))][CanEditMultipleObjects]
public class NGUIDebugInspectorPlus : Editor 
{
	public override void OnInspectorGUI(){}
}
