namespace Ralrarex.Common.Attributes;

using System;

/// <summary>
/// Gives a document or group view model the key that names it (one of <see cref="DocAwareIds"/> or
/// <see cref="GroupAwareIds"/>, or a plugin's own).
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class RalrarexItemKeyAttribute : Attribute
{
    public RalrarexItemKeyAttribute(string key)
    {
        Key = key;
    }

    public string Key { get; }
}
