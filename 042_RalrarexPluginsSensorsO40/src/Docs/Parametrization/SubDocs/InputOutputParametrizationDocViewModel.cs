using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Parametrization.SubDocs;

/// <summary>
/// Represents an input-output document that is included in the parametrization tabs.
/// </summary>
public sealed class InputOutputParametrizationDocViewModel : InputOutputDocViewModelBase
{
    /// <inheritdoc />
    public InputOutputParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }
}
