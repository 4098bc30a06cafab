/*
 * Bit flags for sensor selection; for example, a value of 3 means the master has one port and is
 * selected.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices
{
    [Flags]
    public enum SensorSelectionConditions
    {
        None = 0,
        MasterHasSinglePort = 1 << 0,
        MasterIsSelected = 1 << 1
    }
}
