namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Parametrization.SubDocs.Switches.SubDocs;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

/// <summary>
/// Parametrization document view-model.
/// </summary>
public sealed class Switch1ParametrizationDocViewModel : Switch1DocViewModelBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="Switch1ParametrizationDocViewModel"/> class.
    /// </summary>
    /// <param name="deviceModelManager">Device model manager.</param>
    /// <param name="chartAreaFactory">Chart area factory.</param>
    public Switch1ParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
            : base(
                deviceModelManager,
                chartAreaFactory)
    {
    }
}
