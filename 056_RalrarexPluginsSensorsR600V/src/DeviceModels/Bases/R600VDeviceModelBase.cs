/*
 * Base device model for this sensor: when the wrapped sensor is a J1939Device, it re-raises that
 * device's data-receive state changes as its own event and reads the firmware version from the
 * device identity. The constructor subscribes to the device event and Dispose unsubscribes before
 * the base disposes, so a disposed model stops forwarding. Parameter attachment adds main-message
 * and LED settings ahead of those the base class attaches.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Import.Dbc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Led;
using IDeviceCommandFactory = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.IDeviceCommandFactory;
using IBuilderContainer = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers.IBuilderContainer;
using R600VFirmwareVersion = Ralrarex.Common.J1939.Import.Dbc.R600VFirmwareVersion;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;

public abstract class R600VDeviceModelBase : DeviceModelBase
{
    /// <summary>
    /// Holds the sensor cast to J1939Device, or null when the cast fails; the constructor and
    /// Dispose touch its event only when it is set.
    /// </summary>
    private readonly J1939Device _sensor;

    protected R600VDeviceModelBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer
    )
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
    {
        _sensor = sensor as J1939Device;

        if (_sensor != null)
        {
            _sensor.DataReceiveStateChanged += SensorDataReceiveStateChanged;
        }
    }

    public event EventHandler<DataReceiveStateEventArgs> DataReceiveStateChanged;

    public DataReceiveState DataReceiveState => _sensor.DataReceiveState;

    /// <summary>
    /// Parses the identity's application firmware string, and returns null when the identity is not
    /// a J1939DeviceIdentity.
    /// </summary>
    public R600VFirmwareVersion GetFirmwareVersion()
    {
        var deviceIdentity = _sensor.Identity as J1939DeviceIdentity;

        if (deviceIdentity != null)
        {
            return R600VFirmwareVersion.CreateFromString(deviceIdentity.ApplicationFirmwareVersion);
        }

        return null;
    }

    public override void Dispose()
    {
        if (_sensor != null)
        {
            _sensor.DataReceiveStateChanged -= SensorDataReceiveStateChanged;
        }

        base.Dispose();
    }

    /// <summary>
    /// Attaches the main-message PGN and period, then a period and a duty cycle for each LED
    /// colour, and calls the base last.
    /// </summary>
    protected override void AttachParameters()
    {
        AttachParameter<MainMessagePgnParameter>();
        AttachParameter<MainMessagePeriodParameter>();

        AttachParameter<LedPeriodRedParameter>();
        AttachParameter<LedPeriodGreenParameter>();
        AttachParameter<LedPeriodBlueParameter>();
        AttachParameter<LedDutyCycleRedParameter>();
        AttachParameter<LedDutyCycleGreenParameter>();
        AttachParameter<LedDutyCycleBlueParameter>();

        base.AttachParameters();
    }

    /// <summary>
    /// Raises the event again with this model as sender, so subscribers see the model and not the
    /// raw device.
    /// </summary>
    private void SensorDataReceiveStateChanged(object sender, DataReceiveStateEventArgs e)
    {
        DataReceiveStateChanged?.Invoke(this, e);
    }
}
