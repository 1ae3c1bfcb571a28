using System;

/// <summary>
/// Marks a property of a table asset to be shown in the editor's inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class ExposePropertyAttribute : Attribute
{
}
