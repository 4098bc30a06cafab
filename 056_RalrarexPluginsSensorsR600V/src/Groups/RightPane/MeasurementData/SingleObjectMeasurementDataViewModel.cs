/*
 * Puts a single target gauge, built from the target distance, confidence and speed signals and the
 * device's min and max distance parameters, in a one-item collection, so it binds and forwards the
 * chart handler the same way as the multi-object view.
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

public sealed class SingleObjectMeasurementDataViewModel : Screen, IDisposable, IDependOnChartSignals
{
    private IChartSignalHandler? _handler;

    public ObservableCollection<DetectedObjectGaugeViewModel> DetectionObjects { get; set; }

    [SuppressMessage("Style", "IDE0290:use a primary constructor", Justification = "When initializing container, it will be added InversionOfControl")]
    public SingleObjectMeasurementDataViewModel(R600VDeviceModelBase deviceModel)
    {
        var min = deviceModel.GetParameter<MinDistanceParameter>();
        var max = deviceModel.GetParameter<MaxDistanceParameter>();

        DetectionObjects = new ObservableCollection<DetectedObjectGaugeViewModel>()
        {
            new DetectedObjectGaugeViewModel(string.Empty,
                deviceModel.GetSignal<TargetDistanceSignal>(),
                deviceModel.GetSignal<TargetConfidenceSignal>(),
                deviceModel.GetSignal<TargetSpeedSignal>(),
                max, min),
        };
    }

    /// <summary>
    /// Forwards the handler to the one gauge; the field keeps the last handler passed in.
    /// </summary>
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
        DetectionObjects.ForEach(d => d.Dispose());
    }
}
