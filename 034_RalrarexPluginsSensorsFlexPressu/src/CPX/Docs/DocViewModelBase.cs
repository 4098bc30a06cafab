/*
 * Shared base for the CPX document view models: it binds each one to CpxDeviceModel through the
 * manager and adds no document components.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Docs;

public class DocViewModelBase : DeviceDocBaseViewModel<CpxDeviceModel>
{
    public DocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    protected override void InitializeDeviceDocComponents()
    {
    }
}
