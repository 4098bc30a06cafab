/*
 * Gives a device model the NMT service of its CANopen sensor in the same way as the emergency
 * service. AssignDevice takes it from the sensor, UnAssignDevice clears it, and the
 * container-resolved builder titles it.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Implementations;

/// <summary>
/// The NMT service of the CANopen device a device model is assigned to.
/// </summary>
public class DeviceNmtService : IDeviceService
{
    public INmtService NmtService { get; private set; }
    public bool IsDeviceAssigned { get; private set; }
    public string Title { get; set; }
    public string TitleToolTip { get; set; }

    public void AssignDevice(ISensor sensor)
    {
        // With a non-CANopen sensor or a missing NMT service, NmtService stays null and
        // IsDeviceAssigned stays false, so callers check either one before use.
        NmtService = (sensor as ICanOpenDevice)?.NmtService;
        IsDeviceAssigned = NmtService != null;
    }

    public void UnAssignDevice()
    {
        NmtService = null;
        IsDeviceAssigned = false;
    }

    public void Dispose()
    {
    }

    public static IDeviceServiceBuilder GetBuilder() => new DeviceServiceBuilder<DeviceNmtService> { Title = "Network management" };
}
