using System;
using UnityEngine;

/// <summary>
/// Marks a field whose change in the editor re-runs the component's setup; nothing reads it at run time.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class CallMethodInEditorAttribute : PropertyAttribute {
}
