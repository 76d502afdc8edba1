// Stand-in for UnityEditor.Editor, CustomEditor and CanEditMultipleObjects (Unity editor):
// CreateEditor finds the class marked [CustomEditor(typeof(T))] for the targets' type across the
// loaded assemblies, sets its targets and calls its Awake and OnEnable. The host calls
// OnInspectorGUI (and OnSceneGUI by reflection).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class CustomEditor : Attribute
    {
        internal readonly Type inspectedType;
        internal readonly bool editorForChildClasses;

        public CustomEditor(Type inspectedType) : this(inspectedType, false)
        {
        }

        public CustomEditor(Type inspectedType, bool editorForChildClasses)
        {
            this.inspectedType = inspectedType;
            this.editorForChildClasses = editorForChildClasses;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CanEditMultipleObjects : Attribute
    {
    }

    public class Editor : ScriptableObject
    {
        Object[] editorTargets = new Object[0];
        SerializedObject serialized;

        /// <summary>Null once the editor is destroyed (the inspector was rebuilt).</summary>
        public Object target
        {
            get { return this && editorTargets.Length > 0 ? editorTargets[0] : null; }
        }

        public Object[] targets
        {
            get { return editorTargets; }
        }

        public SerializedObject serializedObject
        {
            get
            {
                if (serialized == null) serialized = new SerializedObject(editorTargets);
                return serialized;
            }
        }

        public virtual void OnInspectorGUI()
        {
            DrawDefaultInspector();
        }

        /// <summary>Draws every visible property but the script through PropertyField; true when something changed.</summary>
        public bool DrawDefaultInspector()
        {
            SerializedObject so = serializedObject;
            so.Update();
            bool wasChanged = GUI.changed;
            GUI.changed = false;
            int indent = EditorGUI.indentLevel;
            SerializedProperty p = so.GetIterator();
            bool enterChildren = true;
            while (p.NextVisible(enterChildren))
            {
                enterChildren = false;
                if (p.propertyPath == "m_Script") continue;
                EditorGUI.indentLevel = indent + p.depth;
                enterChildren = EditorGUILayout.PropertyField(p);
            }
            EditorGUI.indentLevel = indent;
            so.ApplyModifiedProperties();
            bool changed = GUI.changed;
            GUI.changed = wasChanged || changed;
            return changed;
        }

        /// <summary>Nothing to do: the host draws every pass.</summary>
        public void Repaint()
        {
        }

        public static Editor CreateEditor(Object targetObject)
        {
            return CreateEditor(new Object[] { targetObject });
        }

        /// <summary>
        /// The custom editor for the targets' type (exact type first, then base types whose editor
        /// says editorForChildClasses), or a plain Editor when there is none. Several targets need
        /// an editor marked [CanEditMultipleObjects]; without it the result is null.
        /// </summary>
        public static Editor CreateEditor(Object[] targetObjects)
        {
            if (targetObjects == null || targetObjects.Length == 0 || targetObjects[0] == null) return null;
            Type editorType = FindEditorType(targetObjects[0].GetType());
            if (editorType != null && targetObjects.Length > 1 && !editorType.IsDefined(typeof(CanEditMultipleObjects), true)) return null;
            Editor editor = (Editor)Activator.CreateInstance(editorType ?? typeof(Editor), true);
            editor.editorTargets = (Object[])targetObjects.Clone();
            Invoke(editor, "Awake", null, false);
            Invoke(editor, "OnEnable", null, false);
            return editor;
        }

        static Type FindEditorType(Type targetType)
        {
            List<KeyValuePair<Type, CustomEditor>> editors = new List<KeyValuePair<Type, CustomEditor>>();
            foreach (Type t in LoadedTypes())
            {
                if (!typeof(Editor).IsAssignableFrom(t) || t.IsAbstract) continue;
                foreach (CustomEditor a in t.GetCustomAttributes(typeof(CustomEditor), false))
                {
                    editors.Add(new KeyValuePair<Type, CustomEditor>(t, a));
                }
            }
            for (Type t = targetType; t != null; t = t.BaseType)
            {
                foreach (KeyValuePair<Type, CustomEditor> e in editors)
                {
                    if (e.Value.inspectedType == t && (t == targetType || e.Value.editorForChildClasses)) return e.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Types of the loaded assemblies and of the assemblies they reference (so that an editor
        /// assembly is found before any of its types was touched), skipping the framework's.
        /// </summary>
        internal static IEnumerable<Type> LoadedTypes()
        {
            List<Assembly> assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
            foreach (Assembly a in assemblies.ToArray())
            {
                if (IsFramework(a.GetName().Name)) continue;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (IsFramework(r.Name) || assemblies.Any(x => x.GetName().Name == r.Name)) continue;
                    try { assemblies.Add(Assembly.Load(r)); } catch (Exception) { }
                }
            }
            return assemblies.Where(a => !IsFramework(a.GetName().Name)).SelectMany(a =>
            {
                try { return a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
            });
        }

        static bool IsFramework(string assemblyName)
        {
            return assemblyName.StartsWith("System") || assemblyName.StartsWith("Microsoft") || assemblyName == "mscorlib" || assemblyName == "netstandard";
        }
    }
}
