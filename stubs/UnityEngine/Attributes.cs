// Stand-in for UnityEngine's ExecuteInEditMode and HideInInspector attributes (engine stand-in; no editor).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
