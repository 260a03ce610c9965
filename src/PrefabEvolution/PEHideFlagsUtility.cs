/*
 * Extension methods that set or clear chosen bits of a Unity object's hideFlags while leaving
 * every other bit as it is. HideFlagsSet picks adding or removing from its bool.
 */
using System;
using UnityEngine;

namespace PrefabEvolution
{
	internal static class PEHideFlagsUtility
	{
		internal static void HideFlagsSet(this UnityEngine.Object obj, HideFlags flags, bool value)
		{
			if (value)
			{
				obj.AddHideFlags(flags);
			}
			else
			{
				obj.RemoveHideFlags(flags);
			}
		}
		
		internal static void AddHideFlags(this UnityEngine.Object obj, HideFlags flags)
		{
			obj.hideFlags |= flags;
		}
		
		internal static void RemoveHideFlags(this UnityEngine.Object obj, HideFlags flags)
		{
			// ANDing with the complement clears only the given bits. For example, removing
			// HideInHierarchy from HideInHierarchy | NotEditable leaves NotEditable.
			obj.hideFlags &= ~flags;
		}
	}
}
