/*
 * Input/Output tab under Parametrization, shown only when the device model reports a second
 * digital output.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.InputOutput;

public sealed class
    InputOutputParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<
    OTxxxDeviceModelBase>, IDependOnItemAndModel
{
    public InputOutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.InputOutput;

    public override int SortingIndex => 1;

    /// <summary>
    /// A null device model makes the comparison false, so the tab is hidden unless output 2 is
    /// confirmed.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
        => itemModel is IIoLinkSensor ioLinkSensor && item is ParametrizationTabbedDocViewModel &&
           GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() == true;
}
