/*
 * Opens a CPX device for a flex sensor from the first given description and connects it. It wraps
 * the layer in an observing accessor, which may get a recovery decorator, and builds the sensor
 * variables and a change observer from it. The same connect step is reused after a power cycle,
 * and the sensor is checked before its name provider is registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol.DataLink.Cpx;
using Ralrarex.Common.Import;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.Devices.Cpx;

/// <summary>
/// Factory that creates flex sensor that implements cpx mode.
/// </summary>
public class CpxSensorFactory : FlexSensorFactoryBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CpxSensorFactory"/> class.
    /// </summary>
    /// <param name="nameService">The name service.</param>
    /// <param name="flexFactorySelector">The flex factory selector.</param>
    public CpxSensorFactory(INameService nameService, IFlexFactorySelector flexFactorySelector)
        : base(nameService, flexFactorySelector)
    {
    }

    /// <inheritdoc cref="IIoLinkFactory.ProtocolType" />
    public override FlexProtocolType ProtocolType => FlexProtocolType.Cpx;

    /// <inheritdoc />
    public override async Task<IFlexSensor> ConnectFlexSensor(IReadOnlyCollection<FlexDescription> flexDescriptions, IFlexApi flexApi, Func<Task> doPowerCycle, CancellationToken cancellationToken)
    {
        if (flexDescriptions.None())
        {
            throw new ArgumentException("No FlexDeviceDescription provided");
        }

        // Only the first description is used; there is no product-id match and no connect timeout,
        // so any further descriptions are ignored.
        var flexDescription = flexDescriptions.First()!;

        var applicationLayer = await flexApi.ConnectCpxDevice(flexDescription.DeviceDescription);
        // Kept as a local function so the same connect call runs now and again inside the
        // power-cycle-and-connect routine given to the sensor.
        void InitializeSensor() => applicationLayer.Connect();
        InitializeSensor();

        // The observer is attached to this inner decorator, while the variables receive the
        // possibly recovery-wrapped flexAccessor.
        var accessor = new FlexAccessorCommandObserverDecorator(new DataItemAccessor(applicationLayer));
        var flexAccessor = AddRecoveryDecoratorIfSupported(accessor, flexApi);

        var sensorVariables = CreateSensorVariables(flexDescription, flexAccessor);

        var changeObserver = new NotifyingVariableChangeObserver(sensorVariables.Select(x => x.Item));
        accessor.AddObserver(changeObserver);

        var deviceInfo = GetDeviceInfo(flexDescription.DeviceDescription, sensorVariables);
        var flexSensor = new CpxSensor(
            applicationLayer,
            flexDescription,
            deviceInfo,
            sensorVariables,
            PowerCycleAndConnect(doPowerCycle, InitializeSensor),
            changeObserver);

        // If this throws, the name provider is never registered and the caller gets the exception
        // instead of a sensor.
        flexSensor.CheckIfCorrectSensorConnected();
        _nameService.RegisterDeviceNameProvider(new FlexSensorNameProvider(flexSensor));

        return flexSensor;
    }
}
