using System;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices.Slim;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

/// <summary>
///     Service for showing sensors measurement
/// </summary>
public class DeviceMeasurementService : IDeviceService {
    /// <summary>
    /// Set only by AssignDevice; until then every member except WaitForMeasurementFinished
    /// dereferences it and throws NullReferenceException.
    /// </summary>
    private SlimSensor _slimSensor;

    /// <summary>
    ///     Raised when the measurement mode has been changed on the sensor
    /// </summary>
    public event EventHandler MeasurementModeChanged {
        // Handlers are forwarded straight to the sensor, so subscribing before AssignDevice
        // throws, and handlers stay on the old sensor if another device is assigned later.
        add => _slimSensor.MeasurementModeChanged += value;
        remove => _slimSensor.MeasurementModeChanged -= value;
    }

    /// <summary>
    ///     Indicates if the service is assigned to any device
    /// </summary>
    public bool IsDeviceAssigned { get; private set; }

    /// <summary>
    ///     The title of the service
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    ///     The tooltip shown when hovering over the <see cref="Title" />
    /// </summary>
    public string TitleToolTip { get; set; }

    /// <summary>
    ///     Indicates if the ST/SP toggle switch is triggered (returns the last known value via the
    ///     <see cref="MeasurementModeChanged" /> event)
    /// </summary>
    public bool MeasurementEnabled {
        // Reads the sensor's cached mode; the setter only sends the request, so the getter can lag
        // until MeasurementModeChanged fires.
        get => _slimSensor.MeasurementModeEnabled;
        set => _slimSensor.SetMeasurementMode(value);
    }

    /// <inheritdoc />
    public void Dispose() {
    }

    /// <inheritdoc />
    public void AssignDevice(ISensor sensor) {
        // Any other sensor type is rejected and leaves the previous assignment and
        // IsDeviceAssigned unchanged.
        if (sensor is SlimSensor slimSensor) {
            _slimSensor = slimSensor;
            IsDeviceAssigned = true;
        }
        else {
            throw new ArgumentException("sensor must be of type SlimSensor");
        }
    }

    /// <inheritdoc />
    public void UnAssignDevice() {
    }

    /// <summary>
    ///     Starts a single measurement
    /// </summary>
    public void StartSingleMeasurement() {
        _slimSensor.StartSingleMeasurement();
    }

    /// <summary>
    ///     Wait for the measurement to be finished
    /// </summary>
    public Task WaitForMeasurementFinished(CancellationToken cancellationToken) {
        // Without an assigned sensor this completes immediately instead of throwing, so callers
        // can await it unconditionally.
        return _slimSensor?.WaitForMeasurementFinished(cancellationToken) ?? Task.CompletedTask;
    }

    /// <summary>
    ///     Get the builder for the service
    /// </summary>
    public static IDeviceServiceBuilder GetBuilder() {
        // The service type itself is registered through the builder; the title shown is fixed
        // here, not taken from the device.
        return new DeviceServiceBuilder<DeviceMeasurementService> {
            Title = "Measurement"
        };
    }
}
