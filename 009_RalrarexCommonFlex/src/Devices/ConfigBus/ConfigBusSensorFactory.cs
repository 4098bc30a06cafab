/*
 * Opens a config bus device for a flex sensor, connects it and, when several descriptions are
 * given, reads a product id from the device to pick the matching one. It then builds the accessor
 * chain, the sensor variables and a change observer around the connected layer. It checks the
 * sensor and registers its name provider before returning it. A local connect routine applies the
 * optional timeout, and it is reused as the reconnect step after a power cycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol.Application.ConfigBus;
using Ralrarex.Common.Import;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.Devices.ConfigBus;

/// <summary>
/// Factory that creates flex sensor.
/// </summary>
public class ConfigBusSensorFactory : FlexSensorFactoryBase
{
    private static readonly ILogger Logger = Logger<ConfigBusSensorFactory>.Create();

    /// <summary>
    /// Инициализация нового экземпляра класса <see cref="ConfigBusSensorFactory"/>.
    /// </summary>
    /// <param name="nameService">The name service.</param>
    /// <param name="flexFactorySelector">The flex factory selector.</param>
    public ConfigBusSensorFactory(INameService nameService, IFlexFactorySelector flexFactorySelector)
        : base(nameService, flexFactorySelector)
    {
    }

    /// <inheritdoc cref="IIoLinkFactory.ProtocolType" />
    public override FlexProtocolType ProtocolType => FlexProtocolType.ConfigBus;

    /// <inheritdoc />
    public override async Task<IFlexSensor> ConnectFlexSensor(IReadOnlyCollection<FlexDescription> deviceDescriptions, IFlexApi flexApi, Func<Task> doPowerCycle, CancellationToken cancellationToken)
    {
        // Assigned in one of the two branches below; it stays null only when no description's
        // DeviceId matches the product id read from the device.
        FlexDescription? descriptionToUse;
        if (deviceDescriptions.None())
        {
            throw new ArgumentException("No FlexDeviceDescription provided");
        }

        // The first description opens and connects the device even when several are given, because
        // the actual product is only known once it is connected.
        var initialDescription = deviceDescriptions.First();
        var applicationLayer = await flexApi.ConnectConfigBusDevice(initialDescription.DeviceDescription);

        // Shared by the first connect and by reconnects after a power cycle; a null timeout leaves
        // the layer's current transfer timeout unchanged, and a false result makes the caller
        // throw.
        bool ConnectSensor(IConfigBusApplicationLayer layer, double? connectTimeoutMs, CancellationToken token)
        {
            if (connectTimeoutMs is not null)
            {
                layer.SetTransferTimeout(TimeSpan.FromMilliseconds(connectTimeoutMs.Value));
            }

            return layer.Connect(token);
        }

        if (!ConnectSensor(applicationLayer, initialDescription.DeviceDescription.ConnectTimeoutMs, cancellationToken))
        {
            throw new Exception("Could not connect sensor");
        }

        // Example: descriptions with DeviceIds 0x1A and 0x2B and a read product id of 0x2B select
        // the second; a read id of 0x3C matches neither and leads to the ArgumentException below.
        if (deviceDescriptions.Count > 1)
        {
            // Two bytes from slot 191 are turned into a UInt16 in the machine's byte order and
            // compared with each DeviceId.
            var deviceIdData = applicationLayer.ReadSlot(191, 2);
            var productId = BitConverter.ToUInt16(deviceIdData, 0);
            Logger.Debug($"Detected product id: {productId:x}");
            descriptionToUse = deviceDescriptions.FirstOrDefault(d => d.DeviceDescription.DeviceId == productId);
        }
        else
        {
            descriptionToUse = deviceDescriptions.First();
        }

        if (descriptionToUse == null)
        {
            throw new ArgumentException("No matching FlexDeviceDescription provided");
        }

        // The change observer is later attached to this inner decorator, not to the possibly
        // wrapped flexAccessor that the variables receive.
        var accessor = new FlexAccessorCommandObserverDecorator(new DataItemAccessor(applicationLayer));
        var flexAccessor = AddRecoveryDecoratorIfSupported(accessor, flexApi);

        var sensorVariables = CreateSensorVariables(descriptionToUse, flexAccessor);

        var changeObserver = new NotifyingVariableChangeObserver(sensorVariables.Select(x => x.Item));
        accessor.AddObserver(changeObserver);

        var deviceInfo = GetDeviceInfo(descriptionToUse.DeviceDescription, sensorVariables);

        // Captures the matched description, so reconnects after a power cycle use its timeout
        // rather than the first description's.
        bool ConnectSensorWithTimeout() => ConnectSensor(applicationLayer, descriptionToUse.DeviceDescription.ConnectTimeoutMs, cancellationToken);
        var flexSensor = new ConfigBusSensor(applicationLayer, descriptionToUse, deviceInfo, sensorVariables, PowerCycleAndConnect(doPowerCycle, ConnectSensorWithTimeout), changeObserver);

        // If this throws, no name provider is registered and no sensor is returned.
        flexSensor.CheckIfCorrectSensorConnected();
        _nameService.RegisterDeviceNameProvider(new FlexSensorNameProvider(flexSensor));

        return flexSensor;
    }
}
