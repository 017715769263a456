using System;

/// <summary>
/// Marks a save field that older saves may lack.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DTJsonOptional : Attribute
{
}
