/*
 * A serializable class whose only data is a public integer Id.
 */
using System;

namespace PrefabEvolution
{
	[Serializable]
	public class BaseExposedData
	{
		public int Id;
	}
}
