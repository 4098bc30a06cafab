/*
 * Supplies a sealed parametrization view model that adds nothing to InputOutputDocViewModelBase,
 * so all its behaviour lives in that base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization.SubDocs;

public sealed class InputOutputParametrizationDocViewModel : InputOutputDocViewModelBase
{
    /// <summary>
    /// Passes both dependencies straight through to the base constructor.
    /// </summary>
    public InputOutputParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }
}
