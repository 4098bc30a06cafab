using Ralrarex.Common.Communication.Progress;
using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// Provides methods to search and connect <see cref="IDevice"/>s provided by multiple <see cref="IDeviceFactory"/>.
    /// </summary>
    /// <seealso cref="INotifyPropertyChanged" />
    public interface IDeviceSearchHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this instance is connecting or searching new sensors.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        bool IsBusy { get; }

        /// <summary>
        /// Searches devices.
        /// </summary>
        /// <param name="filter">Filter for device factories to filter the device factories to use for searching.</param>
        Task<SearchAndConnectResult> SearchDevices(Func<IDeviceFactory, bool>? filter = default);

        /// <summary>
        /// Searches devices via given device factory.
        /// </summary>
        /// <param name="deviceFactory">The device factory.</param>
        Task<SearchAndConnectResult> SearchDevices(IDeviceFactory deviceFactory);

        /// <summary>
        /// Connects one device with known parameters without a search.
        /// </summary>
        Task ConnectDevice(IDeviceFactory deviceFactory, IDeviceConnectionParameters deviceConnectionParameters);
    }
}
