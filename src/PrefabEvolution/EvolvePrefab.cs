/*
 * A PEPrefabScript subclass with an empty constructor. The empty menu path keeps it out of the Add
 * Component menu.
 */
using UnityEngine;

namespace PrefabEvolution
{
	[AddComponentMenu("")]
	public class EvolvePrefab : PEPrefabScript
	{
		public EvolvePrefab(){	
		}
	}
}
