using Ralrarex.Common.Devices;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// Provides an interface for creating a new device model instance for a specifically targeted device (and maybe vendor).
/// The factory is selected by the <see cref="IDeviceModelManager"/> which provides the factory by type.
/// </summary>
public interface IDeviceModelFactory
{
    /// <summary>
    /// Test whether the factory is able to create a device model for the sensor of the generic device model type.
    /// </summary>
    bool CanCreateDeviceModel<TDeviceModel>(ISensor sensor)
        where TDeviceModel : IDeviceModel;

    /// <summary>
    /// Create and initialize a device model instance for the provided sensor.
    /// Only construct and initialize the device model. Validation checks are done by the caller.
    /// Do not use ILifetimeScope for direct resolving components.
    /// Instead, use <see cref="Autofac.IComponentContext"/> to inject components in the factory
    /// which are constructed only for the current sensor model (recommended for performance).
    /// </summary>
    IDeviceModel CreateDeviceModel(ISensor sensor);
}
