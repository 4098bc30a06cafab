/*
 * Defines a master device that connects one Flex sensor from candidate descriptions, disconnects
 * it and power-cycles. It raises DeviceOfflineDetected and tells through DirectlyConnected whether
 * it is directly connected.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexMaster : IConnectable, IDevice, ISubDevicesCanChange
    {
        event EventHandler<DeviceOfflineDetectedEventArgs> DeviceOfflineDetected;
        bool DirectlyConnected { get; }
        IEnumerable<IApiExtension> Extensions { get; }

        Task<IFlexSensor> ConnectFlexDevice(IEnumerable<FlexDescription> deviceDescription);
        Task DisconnectFlexDevice();
        Task DoPowerCycle();
    }
}
