using System;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

/// <summary>
/// The value the device holds for a state of a calculated parameter.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class DeviceLogicalAttribute(long value) : Attribute
{
    public long Value { get; } = value;
}
