using Ralrarex.Common.Devices.IoLink;
using System;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    /// <summary>
    /// Implementers raise these events only on a change, not on every poll.
    /// </summary>
    public interface IDeviceChangeNotification
    {
        /// <summary>
        /// Event is called when the state of an io-link device changes
        /// </summary>
        event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>
        /// Event is called when the input data of an io-link device changes
        /// </summary>
        event EventHandler<ProcessDataChangedEventArgs> ProcessDataChanged;
    }
}
