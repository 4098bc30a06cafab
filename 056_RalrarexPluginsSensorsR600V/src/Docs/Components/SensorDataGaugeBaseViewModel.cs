using System;
using System.Collections.ObjectModel;
using Ralrarex.Plugins.Sensors.R600V.UserControls;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Components;

/// <summary>
/// The base <see cref="IDeviceDocComponent" /> for sensor data gauge.
/// </summary>
public abstract class SensorDataGaugeBaseViewModel : Screen, IDeviceDocComponent, IDisposable
{
    /// <summary>
    /// Gets/sets the detection objects.
    /// </summary>
    public ObservableCollection<DetectedObjectGaugeViewModel> DetectionObjects { get; set; } = null!;

    /// <summary>
    /// Disposes the detection objects.
    /// </summary>
    public void Dispose()
    {
        // DetectionObjects is set by the derived constructor. If Dispose runs before that
        // assignment, the loop throws NullReferenceException.
        foreach(var gauge in DetectionObjects!)
        {
            gauge.Dispose();
        }
    }
}
