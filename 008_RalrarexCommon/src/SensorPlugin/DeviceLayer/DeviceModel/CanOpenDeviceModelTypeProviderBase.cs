using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

/// <summary>
/// The device model type and the validations of a CANopen device, by its vendor ID, product code
/// and tag (null for a device its identification gave no tag).
/// </summary>
public abstract class CanOpenDeviceModelTypeProviderBase : IDeviceModelTypeProvider, IDeviceModelValidationsProvider
{
    protected abstract Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, Type> DeviceModelTypeDict { get; }

    protected abstract Dictionary<Tuple<uint, uint, CanOpenDeviceTag?>, ISensorValidation[]> ValidationsDict { get; }

    public Type GetDeviceModelType(ISensor sensor)
    {
        return Key(sensor) is { } key && DeviceModelTypeDict.TryGetValue(key, out var type) ? type : null;
    }

    public IEnumerable<ISensorValidation> GetSensorValidations(ISensor sensor)
    {
        return Key(sensor) is { } key && ValidationsDict.TryGetValue(key, out var validations) ? validations : Enumerable.Empty<ISensorValidation>();
    }

    private static Tuple<uint, uint, CanOpenDeviceTag?> Key(ISensor sensor)
    {
        return sensor is CanOpenDevice { Identity: CanOpenDeviceIdentity identity } device
            ? Tuple.Create(identity.VendorId, identity.ProductCode, device.Tag)
            : null;
    }
}
