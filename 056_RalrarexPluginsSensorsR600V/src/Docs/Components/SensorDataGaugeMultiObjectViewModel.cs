/*
 * Builds the gauge list for up to eight tracked moving objects of an R600V device model. The
 * constructor stores the model and then fills DetectionObjects once. Each entry pairs one object's
 * distance, confidence and speed signals with the shared minimum and maximum distance parameters.
 * The inherited Dispose walks the same collection, so it relies on that initialization having run.
 */
using System.Collections.ObjectModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.UserControls;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Components;

/// <summary>
/// The <see cref="SensorDataGaugeBaseViewModel" />  for multiobjects gauge.
/// </summary>
public class SensorDataGaugeMultiObjectViewModel : SensorDataGaugeBaseViewModel
{
    /// <summary>
    /// Source of every signal and parameter the gauges bind to; it is only read during Initialize.
    /// </summary>
    private readonly R600VDeviceModelBase _deviceModel = null!;

    /// <summary>
    /// Initializes a new instance of the <see cref="SensorDataGaugeMultiObjectViewModel"/> class.
    /// </summary>
    /// <param name="deviceModel">The R600V device model.</param>
    public SensorDataGaugeMultiObjectViewModel(R600VDeviceModelBase deviceModel)
    {
        // Must be assigned before Initialize, which reads this field to look up signals and
        // parameters.
        _deviceModel = deviceModel;
        // Populates DetectionObjects; until this runs the collection is null, and the inherited
        // Dispose iterates it.
        Initialize();
    }

    /// <summary>
    /// Creates the DetectionObjects. 
    /// </summary>
    private void Initialize()
    {
        // The same two parameter instances are shared by all eight gauges, so every gauge gets
        // identical range limits.
        var minDist = _deviceModel.GetParameter<MinDistanceParameter>();
        var maxDist = _deviceModel.GetParameter<MaxDistanceParameter>();

        // Each entry passes the maximum before the minimum, as the gauge constructor takes them.
        // Unlike the ground and canopy gauge, each object gets a speed signal instead of null.
        DetectionObjects = new ObservableCollection<DetectedObjectGaugeViewModel>
        {
            // Moving objects
            new("Object1", _deviceModel.GetSignal<DistanceObject1Signal>(), _deviceModel.GetSignal<ConfidenceObject1Signal>(), _deviceModel.GetSignal<SpeedObject1Signal>(), maxDist, minDist),
            new("Object2", _deviceModel.GetSignal<DistanceObject2Signal>(), _deviceModel.GetSignal<ConfidenceObject2Signal>(), _deviceModel.GetSignal<SpeedObject2Signal>(), maxDist, minDist),
            new("Object3", _deviceModel.GetSignal<DistanceObject3Signal>(), _deviceModel.GetSignal<ConfidenceObject3Signal>(), _deviceModel.GetSignal<SpeedObject3Signal>(), maxDist, minDist),
            new("Object4", _deviceModel.GetSignal<DistanceObject4Signal>(), _deviceModel.GetSignal<ConfidenceObject4Signal>(), _deviceModel.GetSignal<SpeedObject4Signal>(), maxDist, minDist),
            new("Object5", _deviceModel.GetSignal<DistanceObject5Signal>(), _deviceModel.GetSignal<ConfidenceObject5Signal>(), _deviceModel.GetSignal<SpeedObject5Signal>(), maxDist, minDist),
            new("Object6", _deviceModel.GetSignal<DistanceObject6Signal>(), _deviceModel.GetSignal<ConfidenceObject6Signal>(), _deviceModel.GetSignal<SpeedObject6Signal>(), maxDist, minDist),
            new("Object7", _deviceModel.GetSignal<DistanceObject7Signal>(), _deviceModel.GetSignal<ConfidenceObject7Signal>(), _deviceModel.GetSignal<SpeedObject7Signal>(), maxDist, minDist),
            new("Object8", _deviceModel.GetSignal<DistanceObject8Signal>(), _deviceModel.GetSignal<ConfidenceObject8Signal>(), _deviceModel.GetSignal<SpeedObject8Signal>(), maxDist, minDist),
        };
    }
}
