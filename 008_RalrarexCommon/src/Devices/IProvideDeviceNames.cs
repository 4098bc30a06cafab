using Ralrarex.Common.Interfaces;
using System;
using System.Collections.Specialized;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Carries no data; handlers reread Names after this event.
    /// </summary>
    public class ProvidedNamesChangedEventArgs : EventArgs
    {

    }

    /// <summary>
    /// Interface for a service that provides device names.
    /// </summary>
    /// <seealso cref="IDisposable" />
    public interface IProvideDeviceNames : INotifyDisposed
    {
        /// <summary>
        /// Occurs when the provided names are changed.
        /// </summary>
        event EventHandler<ProvidedNamesChangedEventArgs> ProvidedNamesChanged;

        /// <summary>
        /// Gets the device for which the names are provided.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        IDevice Device { get; }

        /// <summary>
        /// Gets a dictionary with the connection URI as key and the device name as value.
        /// </summary>
        /// <remarks>
        /// Example: In case the device supports multi-protocol (e.g. IO-Link master) the dictionary will contain a name for each URI of the connected devices.
        /// </remarks>
        /// <example>
        /// "10.4.0.200": "My Device Name"
        /// </example>
        StringDictionary Names { get; }
    }
}
