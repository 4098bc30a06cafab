/*
 * Parametrization-tab variant of the simulation doc view model. It keeps the base non-monitoring
 * behaviour, shows the simulation title and does not take part in device access restriction.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;

public class SimulationParametrizationDocViewModel : SimulationDocViewModelBase
{
    #region c-tor

    public SimulationParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    #endregion

    public override string DisplayName => DocTitles.Simulation;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // True only for a ParametrizationTabbedDocViewModel or a subclass of it; null fails the
        // type test and gives false.
        return item is ParametrizationTabbedDocViewModel;
    }
}
