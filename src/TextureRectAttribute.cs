/*
 * Field marker for a property drawer, placed on textureRect fields.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class TextureRectAttribute : PropertyAttribute {
}
