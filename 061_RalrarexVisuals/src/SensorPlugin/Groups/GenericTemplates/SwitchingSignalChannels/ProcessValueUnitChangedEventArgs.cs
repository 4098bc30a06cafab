/*
 * Event data holding a single Unit, fixed at construction and exposed read-only.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

public class ProcessValueUnitChangedEventArgs : EventArgs
{
    public ProcessValueUnitChangedEventArgs(Unit unit)
    {
        Unit = unit;
    }

    public Unit Unit { get; }
}
