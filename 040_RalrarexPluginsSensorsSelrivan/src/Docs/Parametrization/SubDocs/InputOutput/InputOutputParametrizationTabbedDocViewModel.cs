/*
 * Input/output tab under parametrization that appears only for devices with a second digital
 * output, checked against the device model behind the item's IO-Link sensor.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.InputOutput;

public sealed class InputOutputParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<SelrivanDeviceModelBase>, IDependOnItemAndModel
{
    public InputOutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.InputOutput;
    }

    public override int SortingIndex => 2;

    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Any model that is not an IIoLinkSensor, including null, hides the tab.
        if (itemModel is not IIoLinkSensor ioLinkSensor)
        {
            return false;
        }

        // A missing device model gives null, and null is true fails, so for example an unknown
        // sensor yields false rather than throwing.
        return item is ParametrizationTabbedDocViewModel && GetDeviceModelFor(ioLinkSensor)?.HasDigitalOutput2() is true;
    }
}
