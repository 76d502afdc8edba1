/*
 * Replaces the default DragDropRoot inspector with one that draws nothing.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(DragDropRoot))]
public class DragDropRootInspectorPlus : Editor
{
	public override void OnInspectorGUI()
	{	
	}
}
