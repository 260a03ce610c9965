/*
 * Wraps a GameObject so that its own active flag, which ignores its parents, can be read and
 * written through the m_IsActive property.
 */
using UnityEngine;

namespace PrefabEvolution
{
	public class GameObjectWrapper
	{
		public GameObject target;
		public bool m_IsActive
		{
			get
			{
				return this.target.activeSelf;
			}
			set
			{
				this.target.SetActive(value);
			}
		}

		public GameObjectWrapper(GameObject target)
		{
			this.target = target;
		}
	}
}
