/*
 * Replaces the default DragDropContainer inspector with one that draws nothing.
 */
using UnityEngine;
using UnityEditor;

[CanEditMultipleObjects]
[CustomEditor(typeof(DragDropContainer))]
public class DragDropContainerInspectorPlus : Editor
{
	public override void OnInspectorGUI()
	{	
	}
}
