/*
 * Input/output tab placed under the parametrization tab at sort index 2. It is associated only
 * when the item model is an IIoLinkSensor, the item is a ParametrizationTabbedDocViewModel, and
 * the sensor's device model carries an IDigitalOutput2Addition.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.InputOutput;

public class InputOutputParametrizationTabbedDocViewModel
    : TabbedDeviceDocViewModelBase<UxxxDeviceModelBase>, IDependOnItemAndModel
{
    public InputOutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.InputOutput;

    public override int SortingIndex => 2;


    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // Any other model type, including null, fails the as cast and hides the tab.
        var device = itemModel as IIoLinkSensor;

        if (device is null)
        {
            return false;
        }

        // The addition lookup runs only when the parent test passes, and the ! assumes a device
        // model exists for the sensor.
        return item is ParametrizationTabbedDocViewModel &&
               GetDeviceModelFor(device)!.HasAddition<IDigitalOutput2Addition>();
    }
}
