// Stand-in for the attribute that keeps all private fields of a class in saved copies.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class SerializePrivateVariables : Attribute
	{
	}
}
