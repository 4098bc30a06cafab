/*
 * Input/Output tab under Monitoring, shown only for devices whose model reports a second digital
 * output.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.InputOutput;

public sealed class
    InputOutputMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OTxxxDeviceModelBase>,
    IDependOnItemAndModel
{
    public InputOutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.InputOutput;

    public override int SortingIndex => 0;

    /// <summary>
    /// A null device model makes the comparison null == true, which is false. The tab is therefore
    /// hidden unless output 2 is confirmed.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        => itemModel is IIoLinkSensor ioLinkSensor && item is MonitoringTabbedDocViewModel &&
           GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == true;
}
