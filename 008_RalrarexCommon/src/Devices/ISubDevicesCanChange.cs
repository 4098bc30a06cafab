/*
 * Event raised when a device's set of sub devices changes.
 */
using System;

namespace Ralrarex.Common.Devices
{
    public interface ISubDevicesCanChange
    {
        event EventHandler SubDevicesChanged;
    }
}
