/*
 * Field marker for a property drawer, placed on SimpleSprite's offset.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class TextureVector2Attribute : PropertyAttribute {
}
