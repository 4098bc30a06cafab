/*
 * Gives a device model the EMCY service of the CANopen sensor it is assigned to. AssignDevice sets
 * it, UnAssignDevice clears it, and the builder resolves this class from the container.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Implementations;

/// <summary>
/// The emergency (EMCY) service of the CANopen device a device model is assigned to.
/// </summary>
public class DeviceEmcyService : IDeviceService
{
    public IEmcyService EmcyService { get; private set; }
    public bool IsDeviceAssigned { get; private set; }
    public string Title { get; set; }
    public string TitleToolTip { get; set; }

    public void AssignDevice(ISensor sensor)
    {
        // A sensor that is not an ICanOpenDevice, or that reports no EMCY service, leaves the
        // property null and the service unassigned.
        EmcyService = (sensor as ICanOpenDevice)?.EmcyService;
        IsDeviceAssigned = EmcyService != null;
    }

    public void UnAssignDevice()
    {
        EmcyService = null;
        IsDeviceAssigned = false;
    }

    public void Dispose()
    {
    }

    public static IDeviceServiceBuilder GetBuilder() => new DeviceServiceBuilder<DeviceEmcyService> { Title = "Emergency messages" };
}
