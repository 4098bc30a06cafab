/*
 * Creates eight object gauges for a multi-object sensor, each pairing that object's distance,
 * confidence and speed signals with the shared max and min distance parameters. The collection is
 * built whole in the constructor, SetHandler hands the same chart signal handler to each gauge in
 * list order, and Dispose releases each gauge. It has the same shape as the ground/canopy and
 * single-object views, so the measurement group can reach all three through IDependOnChartSignals.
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

public sealed class MultiObjectMeasurementDataViewModel : Screen, IDisposable, IDependOnChartSignals
{
    private IChartSignalHandler? _handler;

    /// <summary>
    /// The setter is public, so a collection assigned after SetHandler holds gauges that never
    /// received the handler unless SetHandler is called again.
    /// </summary>
    public ObservableCollection<DetectedObjectGaugeViewModel> DetectionObjects { get; set; }

    [SuppressMessage("Style", "IDE0290:use a primary constructor", Justification = "When initializating container, it will be added InversionOfControl")]
    public MultiObjectMeasurementDataViewModel(R600VDeviceModelBase deviceModel)
    {
        var min = deviceModel.GetParameter<MinDistanceParameter>();
        var max = deviceModel.GetParameter<MaxDistanceParameter>();

        // Gauge labels "1" to "8" line up with the Object1 to Object8 signal types; each entry is
        // written out by hand, so adding an object means adding its three signal types and a new
        // entry here.
        DetectionObjects = new ObservableCollection<DetectedObjectGaugeViewModel>()
        {
            new DetectedObjectGaugeViewModel("1",
                deviceModel.GetSignal<DistanceObject1Signal>(),
                deviceModel.GetSignal<ConfidenceObject1Signal>(),
                deviceModel.GetSignal<SpeedObject1Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("2",
                deviceModel.GetSignal<DistanceObject2Signal>(),
                deviceModel.GetSignal<ConfidenceObject2Signal>(),
                deviceModel.GetSignal<SpeedObject2Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("3",
                deviceModel.GetSignal<DistanceObject3Signal>(),
                deviceModel.GetSignal<ConfidenceObject3Signal>(),
                deviceModel.GetSignal<SpeedObject3Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("4",
                deviceModel.GetSignal<DistanceObject4Signal>(),
                deviceModel.GetSignal<ConfidenceObject4Signal>(),
                deviceModel.GetSignal<SpeedObject4Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("5",
                deviceModel.GetSignal<DistanceObject5Signal>(),
                deviceModel.GetSignal<ConfidenceObject5Signal>(),
                deviceModel.GetSignal<SpeedObject5Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("6",
                deviceModel.GetSignal<DistanceObject6Signal>(),
                deviceModel.GetSignal<ConfidenceObject6Signal>(),
                deviceModel.GetSignal<SpeedObject6Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("7",
                deviceModel.GetSignal<DistanceObject7Signal>(),
                deviceModel.GetSignal<ConfidenceObject7Signal>(),
                deviceModel.GetSignal<SpeedObject7Signal>(),
                max, min),
            new DetectedObjectGaugeViewModel("8",
                deviceModel.GetSignal<DistanceObject8Signal>(),
                deviceModel.GetSignal<ConfidenceObject8Signal>(),
                deviceModel.GetSignal<SpeedObject8Signal>(),
                max, min),
        };
    }

    /// <summary>
    /// Stores the handler and forwards it; a second call replaces the stored handler and forwards
    /// the new one to every gauge again.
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
        // Disposes the gauges in list order, 1 through 8; the collection itself stays filled.
        DetectionObjects.ForEach(d => d.Dispose());
    }
}
