/*
 * Tab shown under the monitoring document for the input/output area, sorted at index 1. It
 * associates only with a MonitoringTabbedDocViewModel, and only when the sensor's device model
 * reports a second digital output.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
// ReSharper disable ArrangeObjectCreationWhenTypeEvident

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs.InputOutput;

public sealed class InputOutputMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<O200DeviceModelBase>, IDependOnItemAndModel
{

    public InputOutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.InputOutput;
    }

    public override int SortingIndex => 1;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor ioLinkSensor)
            return false;

        // A missing device model makes the null-conditional result null, which is not equal to
        // true, so no association.
        return item is MonitoringTabbedDocViewModel && GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == true;
    }
}
