/*
 * Parametrization document for the CPX device, sorted after monitoring (index 1 against 0) and
 * shown only for device pages; unlike monitoring, it places no access restriction on groups.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Pages;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.CPX.Docs;

public class ParametrizationDocViewModel : DocViewModelBase
{
    public override string DisplayName => DocTitles.Parametrization;

    public override int SortingIndex => 1;

    public ParametrizationDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
