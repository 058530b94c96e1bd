/*
 * Field marker for a Unity property drawer; Type carries the enum shown.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class EnumAlphabeticalSortedAttribute : PropertyAttribute {
	public Type Type;
	public bool ShowDelimitter = true;

}
