/*
 * Replaces the UpdateManager inspector, even for multi-selection, with an empty one.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor( typeof( UpdateManager ) )]
public class UpdateManagerInspectorPlus : Editor
{
	public override void OnInspectorGUI ()
	{
	}
}
