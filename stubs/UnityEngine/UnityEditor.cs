// Stand-in for the Unity editor: only the members that the scripts' editor code calls. There is no inspector here.
using System;
using UnityEngine;

namespace UnityEditor
{
	public class CustomPropertyDrawer : Attribute
	{
		public CustomPropertyDrawer(Type type)
		{
		}
	}

	public class PropertyDrawer
	{
		public virtual void OnGUI(Rect position, SerializedProperty property, GUIContent label)
		{
		}
	}

	public class SerializedProperty
	{
	}

	public static class EditorGUI
	{
		/// <summary>
		/// Draws nothing here, unlike Unity.
		/// </summary>
		public static void PropertyField(Rect position, SerializedProperty property, GUIContent label, bool includeChildren)
		{
		}
	}
}
