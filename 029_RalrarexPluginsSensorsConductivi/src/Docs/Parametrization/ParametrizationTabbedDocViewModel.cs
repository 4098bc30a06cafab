/*
 * Defines the top-level tabbed parametrization document for a conductivity device model, attached
 * to any DevicePage. Five parametrization sub-docs name this type as their item, so it is their
 * parent container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization;

public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<ConductivityDeviceModelBase>
{
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.Parametrization;
    }

    /// <summary>
    /// Index 1 falls between monitoring (0) and calibration (2) on the same page.
    /// </summary>
    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is DevicePage;
    }
}
