/*
 * Top-level tabbed Parametrization container for any DevicePage. Its sort index 1 places it after
 * Monitoring.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization;

public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OTxxxDeviceModelBase>
{
    public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.Parametrization;
    }

    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
