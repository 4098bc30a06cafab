/*
 * Connects to Flex devices: one connect method per protocol, each taking a device description and
 * returning that protocol's layer (FlexCom, ConfigBus, Slim, Cpx or ModBus), plus a shared
 * disconnect. It also raises Disconnected, exposes extensions and nullable device info, and is
 * disposed asynchronously.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Flex.Protocol.Application.FlexCom;
using Ralrarex.Common.Flex.Protocol.Application.ModBus;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Ralrarex.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexApi : IDeviceApi, IAsyncDisposable
    {
        event EventHandler? Disconnected;
        DeviceInfo? DeviceInfo { get; }
        IEnumerable<IApiExtension> Extensions { get; }

        Task Initialize();

        Task<IFlexComApplicationLayer> ConnectFlexComDevice(FlexDeviceDescription product);
        Task<IConfigBusApplicationLayer> ConnectConfigBusDevice(FlexDeviceDescription product);
        Task<ISlimProtocol> ConnectSlimDevice(FlexDeviceDescription product);
        Task<ICpxProtocol> ConnectCpxDevice(FlexDeviceDescription product);
        Task<IModBusApplicationLayer> ConnectModBusDevice(FlexDeviceDescription product);
        
        Task DisconnectFlexDevice();
    }
}
