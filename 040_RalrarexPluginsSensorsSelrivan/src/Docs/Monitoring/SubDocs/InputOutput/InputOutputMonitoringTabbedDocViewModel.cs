/*
 * Provides the Input/Output tab under the monitoring doc. It associates only for IO-Link sensors
 * whose device model reports a second digital output, and the two per-output monitoring views hang
 * beneath it.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.InputOutput;

public sealed class InputOutputMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<SelrivanDeviceModelBase>, IDependOnItemAndModel
{
    public InputOutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.InputOutput;
    }

    public override int SortingIndex => 2;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkSensor) return false;

        if (item is MonitoringTabbedDocViewModel)
        {
            // Comparing with true makes a missing device model count as having no second output.
            return GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == true;
        }

        return false;
    }
}
