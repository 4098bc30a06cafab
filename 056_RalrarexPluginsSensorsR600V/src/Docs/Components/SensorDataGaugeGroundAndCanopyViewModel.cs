using System.Collections.ObjectModel;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.UserControls;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Components;

/// <summary>
/// The <see cref="SensorDataGaugeBaseViewModel" />  for ground and canopy gauge.
/// </summary>
public class SensorDataGaugeGroundAndCanopyViewModel : SensorDataGaugeBaseViewModel
{
    private readonly R600VDeviceModelBase _deviceModel = null!;

    /// <summary>
    /// Initializes a new instance of the <see cref="SensorDataGaugeGroundAndCanopyViewModel"/> class.
    /// </summary>
    /// <param name="deviceModel">The R600V device model.</param>
    public SensorDataGaugeGroundAndCanopyViewModel(R600VDeviceModelBase deviceModel)
    {
        // The field must be assigned before Initialize, because Initialize reads it to fetch the
        // parameters and signals.
        _deviceModel = deviceModel;
        Initialize();
    }

    /// <summary>
    /// Creates the DetectionObjects. 
    /// </summary>
    private void Initialize()
    {
        // All gauges share the same min and max distance parameter objects, so changing either one
        // affects every gauge.
        var minDist = _deviceModel.GetParameter<MinDistanceParameter>();
        var maxDist = _deviceModel.GetParameter<MaxDistanceParameter>();

        // Ground and canopy gauges have no speed signal, so null is passed in that position. The
        // max distance comes before the min distance in the constructor arguments.
        DetectionObjects = new ObservableCollection<DetectedObjectGaugeViewModel>
        {
            // Ground objects
            new("Ground", _deviceModel.GetSignal<GroundDistanceSignal>(), _deviceModel.GetSignal<GroundConfidenceSignal>(), null, maxDist, minDist),
            new("Canopy", _deviceModel.GetSignal<CanopyDistanceSignal>(), _deviceModel.GetSignal<CanopyConfidenceSignal>(), null, maxDist, minDist),
        };
    }
}
