/*
 * An empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace PrefabEvolution
{
	public class PEPrefabScript : MonoBehaviour
	{
	}
}
