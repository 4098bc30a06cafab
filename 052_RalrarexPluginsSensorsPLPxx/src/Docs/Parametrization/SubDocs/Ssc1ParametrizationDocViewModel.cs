/*
 * Parametrization-tab variant of the Ssc1 doc view model. It adds only the tab association,
 * leaving the title and monitoring flag to the base.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;

public class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase
{
    #region c-tor

    public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    #endregion

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Links this doc only to ParametrizationTabbedDocViewModel items or subclasses; any other
        // item, or null, gives false.
        return item is ParametrizationTabbedDocViewModel;
    }
}
