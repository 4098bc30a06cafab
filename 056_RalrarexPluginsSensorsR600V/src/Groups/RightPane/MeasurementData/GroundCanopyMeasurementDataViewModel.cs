/*
 * Builds the two gauges, ground and canopy, that each show a distance signal and a confidence
 * signal from the device model, bounded by the device's shared min and max distance parameters.
 * The constructor fills the collection. SetHandler then passes one chart signal handler to every
 * gauge, and Dispose releases them, so SetHandler only reaches gauges already in the collection.
 */
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Plugins.Sensors.R600V.UserControls;
using Ralrarex.Visuals.LanneRens.ChartSignalHandler;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.MeasurementData;

public sealed class GroundCanopyMeasurementDataViewModel : Screen, IDisposable, IDependOnChartSignals
{
    private IChartSignalHandler? _handler;

    public ObservableCollection<GroundCanopyGaugeViewModel> DetectionObjects { get; set; } = new ObservableCollection<GroundCanopyGaugeViewModel>();

    [SuppressMessage("Style", "IDE0290:use a primary constructor", Justification = "When initializating container, it will be added InversionOfControl")]
    public GroundCanopyMeasurementDataViewModel(R600VDeviceModelBase deviceModel)
    {
        // Both gauges receive the same parameter instances, read once here; the gauge constructor
        // takes max before min.
        var min = deviceModel.GetParameter<MinDistanceParameter>();
        var max = deviceModel.GetParameter<MaxDistanceParameter>();

        var groundVm = new GroundCanopyGaugeViewModel(
            "Ground", 
            deviceModel.GetSignal<GroundDistanceSignal>(),
            deviceModel.GetSignal<GroundConfidenceSignal>(),
            max, 
            min);

        var canopyVm = new GroundCanopyGaugeViewModel(
            "Canopy",
            deviceModel.GetSignal<CanopyDistanceSignal>(),
            deviceModel.GetSignal<CanopyConfidenceSignal>(),
            max,
            min);

        DetectionObjects.Add(groundVm);
        DetectionObjects.Add(canopyVm);
    }

    public void SetHandler(IChartSignalHandler handler)
    {
        _handler = handler;

        foreach (var obj in DetectionObjects)
        {
            obj.SetHandler(_handler);
        }
    }

    public void Dispose()
    {
        // MoreLinq's ForEach runs eagerly, disposing the ground gauge first and then the canopy
        // gauge.
        DetectionObjects.ForEach(d => d.Dispose());
    }
}
