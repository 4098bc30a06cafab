/*
 * Creates a pending-changes view model for a sensor from that sensor's device model and stores it
 * under the sensor. When the sensor raises its disposing event, the entry is removed and the
 * stored view model is disposed, which detaches it from the change handler.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

public class PendingChangesViewModelManager : IPendingChangesViewModelManager
{
    private readonly IDeviceModelManager _deviceModelManager;
    private readonly INotificationService _notificationService;
    private readonly Caliburn.Micro.IWindowManager _windowManager;
    private readonly Dictionary<ISensor, PendingChangesViewModel> _viewModelsBySensor = new();

    public PendingChangesViewModelManager(IDeviceModelManager deviceModelManager, INotificationService notificationService, Caliburn.Micro.IWindowManager windowManager)
    {
        _deviceModelManager = deviceModelManager;
        _notificationService = notificationService;
        _windowManager = windowManager;
    }

    public PendingChangesViewModel GetForSensor(ISensor sensor)
    {
        IDeviceModel deviceModel = _deviceModelManager.GetDeviceModelFor(sensor);
        if (deviceModel == null)
        {
            // Sensors without a device model get no view model, so callers must handle null.
            return null;
        }

        var viewModel = new PendingChangesViewModel(_windowManager, _notificationService, deviceModel.ParameterValueChangeHandler, sensor);
        if (_viewModelsBySensor.TryGetValue(sensor, out var oldViewModel))
        {
            // Drops the earlier subscription so the handler below stays attached only once per
            // sensor.
            sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
        }

        // Overwrites any earlier entry, and the entry stored here is the one disposed when the
        // sensor is disposed.
        _viewModelsBySensor[sensor] = viewModel;
        sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;
        return viewModel;
    }

    private void Sensor_SensorDisposingEvent(object sender, EventArgs e)
    {
        if (sender is not ISensor sensor)
        {
            return;
        }

        sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
        // The out value is null when nothing was stored, which the null-conditional Dispose call
        // below allows for.
        _viewModelsBySensor.Remove(sensor, out var viewModel);
        viewModel?.Dispose();
    }
}
