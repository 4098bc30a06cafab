namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Parametrization.SubDocs;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

/// <summary>
/// Parametrization document view-model.
/// </summary>
public sealed class MeasurementValueParametrizationDocViewModel : MeasurementDocViewModelBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementValueParametrizationDocViewModel"/> class.
    /// </summary>
    /// <param name="deviceModelManager">Device model manager.</param>
    /// <param name="chartAreaFactory">Chart area factory.</param>
    public MeasurementValueParametrizationDocViewModel(
        IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory)
            : base(
                deviceModelManager,
                chartAreaFactory)
    {
    }
}
