/*
 * Stores whether a group is expanded in the static expandedDict, keyed by Id, so every instance
 * with the same Id shares one state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PrefabEvolution
{
	[Serializable]
	public class ExposedPropertyGroup : BaseExposedData
	{
		private bool expandedLoaded;
		
		private bool expanded = true;
		
		public bool Expanded
		{
			get
			{
				// On the first read, the stored value for this Id is loaded. If the Id is absent,
				// TryGetValue sets expanded to false and overrides the true initializer.
				if (!this.expandedLoaded)
				{
					ExposedPropertyGroup.expandedDict.TryGetValue(base.Id, out this.expanded);
					this.expandedLoaded = true;
				}
				return this.expanded;
			}
			set
			{
				// Comparing against the property, not the field, makes the lazy load run first.
				// Setting an unchanged value therefore writes nothing.
				if (value == this.Expanded)
				{
					return;
				}
				if (!ExposedPropertyGroup.expandedDict.ContainsKey(base.Id))
				{
					ExposedPropertyGroup.expandedDict.Add(base.Id, true);
				}
				ExposedPropertyGroup.expandedDict[base.Id] = value;
				this.expanded = value;
			}
		}
		
		public static Dictionary<int, bool> expandedDict = new Dictionary<int, bool>();
	}
}
