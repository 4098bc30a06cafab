/*
 * Raises BaudRateScanActive, carrying event arguments, when a baud rate scan changes state.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Events;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public interface IScanBaudRate
    {
        event EventHandler<BaudRateScanActiveEventArgs> BaudRateScanActive;
    }
}
