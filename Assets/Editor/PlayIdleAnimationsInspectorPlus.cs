/*
 * Empty override, so the inspector draws no fields for this component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(PlayIdleAnimations))][CanEditMultipleObjects]
public class PlayIdleAnimationsInspectorPlus : Editor 
{
	public override void OnInspectorGUI(){}
}
