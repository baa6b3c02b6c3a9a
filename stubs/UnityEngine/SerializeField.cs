// Stand-in for Unity's SerializeField (the engine is not here): marks a field for the inspector; no effect here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
