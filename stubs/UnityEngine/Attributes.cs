// Stands in for the engine's script attributes: AddComponentMenu, ExecuteInEditMode, RequireComponent, PropertyAttribute, RangeAttribute.
using System;

namespace UnityEngine
{
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// menuName is dropped; Unity uses it for the editor's component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute { }

	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}
