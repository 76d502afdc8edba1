/*
 * Empty override, so the inspector draws no fields for this component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(ShaderQuality))][CanEditMultipleObjects]
public class ShaderQualityInspectorPlus : Editor 
{
	public override void OnInspectorGUI(){}
}
