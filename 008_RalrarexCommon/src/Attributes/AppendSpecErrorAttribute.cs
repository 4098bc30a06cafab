namespace Ralrarex.Common.Attributes;

using System;

/// <summary>
/// Marks an error code whose message is followed by the implementation specific error the device
/// sent with it.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AppendSpecErrorAttribute : Attribute
{
}
