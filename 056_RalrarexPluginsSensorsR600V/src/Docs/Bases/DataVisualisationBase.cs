using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels;
using Ralrarex.Plugins.Sensors.R600V.Groups.RightPane;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Signals;
using Ralrarex.Visuals.LanneRens;
using Ralrarex.Visuals.LanneRens.ChartSignalHandler;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Bases;

/// <summary>
/// Base class for data visualization document view models in the R600V sensor plugin.
/// Provides common functionality for creating and managing various types of charts.
/// </summary>
public abstract class DataVisualisationBase : DocViewModelBase, IGroupAware<IDependOnChartSignals>
{
    /// <summary>
    /// Handler for chart signals.
    /// </summary> 
    private readonly ChartSignalHandler _handler;

    /// <summary>
    /// Service for managing last used paths.
    /// </summary>
    private readonly ILastUsedPathsService _lastUsedPathsService;

    /// <summary>
    /// List of multi-chart view models.
    /// </summary>
    protected readonly List<MultiChartViewModel> _multiChartViewModels;

    /// <summary>
    /// Service for managing notifications.
    /// </summary>
    private readonly INotificationService _notificationService;

    /// <summary>
    /// Resource manager for accessing application resources.
    /// </summary>
    protected readonly IResourceManager _resourceManager;

    /// <summary>
    /// Window manager for managing application windows.
    /// </summary>
    protected readonly Caliburn.Micro.IWindowManager _windowManager;

    /// <summary>
    /// Array of color resource keys used for charts.
    /// </summary>
    protected readonly string[] _chartColors = ["Color_WebBlue", "Color_WebBlueGraph", "Color_WebGreen",
        "Color_WebYellow", "Color_WebOrange", "Color_WebRed", "Color_WebBorderGrey", "Color_WebSemiDark"];

    /// <summary>
    /// Initializes a new instance of the DataVisualisationBase class.
    /// </summary>
    /// <param name="deviceModelManager">Manager for device models.</param>
    /// <param name="resourceManager">Manager for application resources.</param>
    /// <param name="windowManager">Manager for application windows.</param>
    /// <param name="notificationService">Service for managing notifications.</param>
    /// <param name="lastUsedPathsService">Service for managing last used paths.</param>
    protected DataVisualisationBase(IDeviceModelManager deviceModelManager, IResourceManager resourceManager,
        Caliburn.Micro.IWindowManager windowManager, INotificationService notificationService,
        ILastUsedPathsService lastUsedPathsService) :
        base(deviceModelManager)
    {
        // The handler gets delegates rather than a chart, so it always reaches whichever
        // multi-chart sits first in the list at the time of the call, and it can be built before
        // any chart exists.
        _handler = new ChartSignalHandler(ResolveColor, GetVisibility, SetVisibility);
        _resourceManager = resourceManager;
        _windowManager = windowManager;
        _notificationService = notificationService;
        _lastUsedPathsService = lastUsedPathsService;
        // The list starts empty; charts are added only once the device model is known, during
        // document initialization.
        _multiChartViewModels = [];
    }

    /// <summary>
    /// Resolves the brush of a signal from the first multi-chart.
    /// </summary>
    private Brush ResolveColor(string signalName)
    {
        // Returns null when no chart has been added yet, because FirstOrDefault yields null on an
        // empty list.
        return _multiChartViewModels?.FirstOrDefault()?.ResolveColor(signalName);
    }

    /// <summary>
    /// Gets the visibility of a signal in the first multi-chart.
    /// </summary>
    private bool GetVisibility(string signalName)
    {
        // Returns false when no chart has been added yet, because FirstOrDefault yields null on an
        // empty list.
        return _multiChartViewModels != null && _multiChartViewModels.FirstOrDefault()?.GetVisibility(signalName) == true;
    }

    /// <summary>
    /// Sets the visibility of a signal in the first multi-chart.
    /// </summary>
    private void SetVisibility(string signalName, bool isVisible)
    {
        // As with GetVisibility, nothing happens when no chart has been added yet.
        _multiChartViewModels?.FirstOrDefault()?.SetVisibility(signalName, isVisible);
    }

    /// <summary>
    /// Attach <see cref="ChartSignalHandler" /> to this instance
    /// </summary>
    /// <param name="group">Group which will consume the attached handler</param>
    public void Attach(IDependOnChartSignals group)
    {
        // Every attached group shares the one handler of this document, so they all act on the
        // same first chart.
        group.SetHandler(_handler);
    }

    /// <summary>
    /// Detach <see cref="ChartSignalHandler" /> from this instance
    /// </summary>
    /// <param name="group">Group which won't consume the attached handler anymore</param>
    public void Detach(IDependOnChartSignals group)
    {
        // Detaching clears the handler on the group regardless of which handler it held before.
        group.SetHandler(null);
    }

    /// <summary>
    /// Initializes and adds an FFT line chart for frequency analysis.
    /// </summary>
    protected void AddFFTLineChart()
    {
        // Devices without an FFT service get no spectrum chart, and nothing else is added in its
        // place.
        if (!DeviceModel.HasService<DeviceFftService>()) return;
        var lineChartViewModel = new FftChartViewModel(DeviceModel.GetService<DeviceFftService>().Signals, _resourceManager, _windowManager);
        AddDeviceDocComponent(lineChartViewModel);
    }

    /// <summary>
    /// Initializes and adds a chart for a single object, displaying distance, confidence, and speed.
    /// </summary>
    protected void AddSingleObjectChart()
    {
        var distance = DeviceModel.GetSignal<TargetDistanceSignal>();
        var confidence = DeviceModel.GetSignal<TargetConfidenceSignal>();
        var speed = DeviceModel.GetSignal<TargetSpeedSignal>();
        // Each definition becomes one panel, in list order; the constructor arguments are the
        // initial lower and upper axis bounds, for example 0 to 10 for distance in metres.
        List<ChartDefinition> chartDefinitions =
        [
            // Distance chart
            new(0, 10)
            {
                // All three single-object panels use the same colour entry, index 1, because each
                // one draws only one signal.
                SignalList =
                [
                    (distance,
                        (Color)_resourceManager.GetResource(_chartColors[1]))
                ],
                Title = "Distance [m]"
            },
            // Confidence chart
            new(0, 100)
            {
                SignalList =
                [
                    (confidence,
                        (Color)_resourceManager.GetResource(_chartColors[1]))
                ],
                Title = "Confidence [%]"
            },
            // Relative speed chart
            new(-10, 10)
            {
                SignalList =
                [
                    (speed,
                        (Color)_resourceManager.GetResource(_chartColors[1]))
                ],
                Title = "Speed [m/s]"
            }
        ];
        // 500 is passed to the chart as a number, while the multi-object view passes 850.
        var multiChart = new MultiChartViewModel(chartDefinitions, 500,
            "Measurement Values over Time",
            _resourceManager,
            _windowManager,
            _notificationService,
            _lastUsedPathsService);
        // Registering the chart in the list is what lets the signal handler find it; adding it as
        // a doc component alone would not.
        _multiChartViewModels.Add(multiChart);
        AddDeviceDocComponent(multiChart);
    }

    /// <summary>
    /// Initializes and adds a multi-object chart, displaying data for up to 8 objects.
    /// </summary>
    protected void AddMultiObjectChart()
    {
        // The chart is already registered in _multiChartViewModels by InitializeMultiObjectChart,
        // so this only adds it to the document.
        var multiChart = InitializeMultiObjectChart();
        AddDeviceDocComponent(multiChart);
    }

    /// <summary>
    /// Initializes a multi-object chart with distance, confidence, and speed data for up to 8 objects.
    /// </summary>
    /// <returns>A configured MultiChartViewModel instance.</returns>
    protected MultiChartViewModel InitializeMultiObjectChart()
    {
        // Mapping of signals to chart definitions for objects 1-8.
        List<ChartDefinition> chartDefinitions =
        [
            // Distance chart for all objects
            new(0, 10)
            {
                // Object n uses colour index n-1, so the eight entries of _chartColors line up
                // with objects 1 to 8; adding a ninth object would index past the end of the
                // array.
                SignalList =
                [
                    (DeviceModel.GetSignal<DistanceObject1Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[0])),
                    (DeviceModel.GetSignal<DistanceObject2Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[1])),
                    (DeviceModel.GetSignal<DistanceObject3Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[2])),
                    (DeviceModel.GetSignal<DistanceObject4Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[3])),
                    (DeviceModel.GetSignal<DistanceObject5Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[4])),
                    (DeviceModel.GetSignal<DistanceObject6Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[5])),
                    (DeviceModel.GetSignal<DistanceObject7Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[6])),
                    (DeviceModel.GetSignal<DistanceObject8Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[7]))
                ],
                Title = "Distance [m]",
                MaxRangeParameter = DeviceModel.GetParameter<MaxDistanceParameter>(),
                MinRangeParameter = DeviceModel.GetParameter<MinDistanceParameter>()
            },
            // Confidence chart for all objects
            new(0, 120)
            {
                SignalList =
                [
                    (DeviceModel.GetSignal<ConfidenceObject1Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[0])),
                    (DeviceModel.GetSignal<ConfidenceObject2Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[1])),
                    (DeviceModel.GetSignal<ConfidenceObject3Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[2])),
                    (DeviceModel.GetSignal<ConfidenceObject4Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[3])),
                    (DeviceModel.GetSignal<ConfidenceObject5Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[4])),
                    (DeviceModel.GetSignal<ConfidenceObject6Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[5])),
                    (DeviceModel.GetSignal<ConfidenceObject7Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[6])),
                    (DeviceModel.GetSignal<ConfidenceObject8Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[7]))
                ],
                Title = "Confidence [%]"
            },
            // Relative speed chart for all objects
            new(-4, 4)
            {
                SignalList =
                [
                    (DeviceModel.GetSignal<SpeedObject1Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[0])),
                    (DeviceModel.GetSignal<SpeedObject2Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[1])),
                    (DeviceModel.GetSignal<SpeedObject3Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[2])),
                    (DeviceModel.GetSignal<SpeedObject4Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[3])),
                    (DeviceModel.GetSignal<SpeedObject5Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[4])),
                    (DeviceModel.GetSignal<SpeedObject6Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[5])),
                    (DeviceModel.GetSignal<SpeedObject7Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[6])),
                    (DeviceModel.GetSignal<SpeedObject8Signal>(),
                        (Color)_resourceManager.GetResource(_chartColors[7]))
                ],
                Title = "Speed [m/s]"
            }
        ];
        // The chart is registered for the signal handler here but not added to the document, so
        // callers choose whether to show it.
        var multiChart = new MultiChartViewModel(chartDefinitions, 850, "Measurement Values over Time",
            _resourceManager,
            _windowManager,
            _notificationService,
            _lastUsedPathsService);
        _multiChartViewModels.Add(multiChart);
        return multiChart;
    }

    /// <summary>
    /// Initializes and adds a ground/canopy chart, displaying distance and confidence for two objects.
    /// </summary>
    protected void AddGroundCanopyChart()
    {
        var canopyDist = DeviceModel.GetSignal<CanopyDistanceSignal>();
        var groundDist = DeviceModel.GetSignal<GroundDistanceSignal>();
        var canopyConf = DeviceModel.GetSignal<CanopyConfidenceSignal>();
        var groundConf = DeviceModel.GetSignal<GroundConfidenceSignal>();
        List<ChartDefinition> chartDefinitions =
        [
            // Distance chart for object 1 and 2.
            new(0, 10)
            {
                // Canopy always uses colour index 2 and ground index 4 in both panels, so one
                // signal keeps the same colour across distance and confidence.
                SignalList =
                [
                    (canopyDist,
                        (Color)_resourceManager.GetResource(_chartColors[2])),
                    (groundDist,
                        (Color)_resourceManager.GetResource(_chartColors[4]))
                ],
                Title = "Distance [m]",
                MaxRangeParameter = DeviceModel.GetParameter<MaxDistanceParameter>(),
                MinRangeParameter = DeviceModel.GetParameter<MinDistanceParameter>(),
                CanBeReversed = true
            },
            // Confidence
            new(0, 100)
            {
                SignalList =
                [
                    (canopyConf,
                        (Color)_resourceManager.GetResource(_chartColors[2])),
                    (groundConf,
                        (Color)_resourceManager.GetResource(_chartColors[4]))
                ],
                Title = "Confidence [%]"
            }
        ];
        var multiChart = new MultiChartViewModel(chartDefinitions, 500, "Measurement Values over Time",
            _resourceManager, _windowManager, _notificationService, _lastUsedPathsService);
        _multiChartViewModels.Add(multiChart);
        AddDeviceDocComponent(multiChart);
    }
}
