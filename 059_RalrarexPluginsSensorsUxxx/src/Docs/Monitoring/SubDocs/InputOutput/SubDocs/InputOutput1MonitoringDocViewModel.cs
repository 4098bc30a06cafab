/*
 * Output 1 monitoring document that chooses its parent according to the device. For a sensor
 * without a second digital output, it sits directly under the monitoring tab with the Input/Output
 * title. Otherwise it appears inside the input/output tab with the Output 1 title. It also
 * restricts device access while attached to a group member.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput1MonitoringDocViewModel
    : InputOutputDoc1ViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>, IDependOnItemAndModel
{
    public InputOutput1MonitoringDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory) => IsMonitoringDoc = true;


    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        var device = itemModel as IIoLinkSensor;

        if (device is null)
        {
            return false;
        }

        switch (item)
        {
            case MonitoringTabbedDocViewModel:
            {
                // If no device model is found, this yields null, and the ?? false below treats it
                // as "has output 2", so the document is not shown under the monitoring tab.
                var noOutput2 = !GetDeviceModelFor((ISensor)device)?.HasAddition<IDigitalOutput2Addition>();
                if (noOutput2 ?? false)
                {
                    // The title is set as a side effect of the association check, so it follows
                    // whichever parent matched.
                    DisplayName = DocTitles.InputOutput;
                    return true;
                }

                return false;
            }
            case InputOutputMonitoringTabbedDocViewModel:
                // With a second output, the input/output tab is the parent and this document
                // becomes its first output page.
                DisplayName = DocTitles.Output1;
                return true;
            default:
                return false;
        }
    }

    public void Attach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(true);
    public void Detach(IHaveDeviceAccessRestriction? instance) => instance?.RestrictDeviceAccess(false);
}
