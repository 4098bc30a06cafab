/*
 * Defines the mounting orientation values and two settings contracts, one readable with a change
 * event and one that can also set it.
 */
using System;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Orientation;

public enum Orientation
{
    Unknown = 0,
    Horizontal = 1,
    Vertical = 2
}

public interface IAdjustableOrientationSettings : IOrientationSettings
{
    void SetOrientation(Orientation orientation);
}

public interface IOrientationSettings : IDisposable
{
    Orientation Orientation { get; }
    event EventHandler OrientationChanged;
}
