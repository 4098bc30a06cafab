/*
 * Input/output tab placed under the monitoring tab at sort index 2. It is associated only when the
 * item model is an IIoLinkSensor, the item is the monitoring tab, and the sensor's device model
 * has an IDigitalOutput2Addition.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs.InputOutput;

public class InputOutputMonitoringTabbedDocViewModel
    : TabbedDeviceDocViewModelBase<UxxxDeviceModelBase>, IDependOnItemAndModel
{
    public InputOutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.InputOutput;

    public override int SortingIndex => 2;


    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        var device = itemModel as IIoLinkSensor;

        // Any other model type, including null, fails the as cast and hides the tab.
        if (device is null)
        {
            return false;
        }

        // The addition check runs only after the parent-type test passes, and the ! assumes a
        // device model is found for the sensor.
        return item is MonitoringTabbedDocViewModel &&
               GetDeviceModelFor(device)!.HasAddition<IDigitalOutput2Addition>();
    }
}
