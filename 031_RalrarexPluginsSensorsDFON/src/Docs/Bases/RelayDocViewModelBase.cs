/*
 * Shows a relay settings document: one line chart of the measurement signal over time, with a Y
 * range taken from the output current minimum and maximum parameters, and vertical sliders for the
 * relay set and reset points. InitializeCharts must run first, because the graph, slider and range
 * methods need _displayValueChart and the limit parameters. It creates the chart, binds its unit
 * and keeps the Y range in step with the limits. AddSliders reads the relay mode and feature
 * parameters, subscribes to their changes and has UpdateSlidersVisibility rebuild the sliders
 * whenever one changes. Dispose removes every handler these steps attached.
 */
using System;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.DFON.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.Logging;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Bases;

public abstract class RelayDocViewModelBase : ChartDocBaseViewModel<DfonDeviceModelBase>, IDisposable
{
    protected readonly ILogger _logger = Logger<RelayDocViewModelBase>.Create();
    /// <summary>
    /// Set by InitializeCharts. Until then, the graph and slider methods return without doing
    /// anything.
    /// </summary>
    protected ILineOverTimeChartAreaViewModel? _displayValueChart;
    /// <summary>
    /// Both output current limits set the Y axis range. OnLimitChanged is subscribed to them in
    /// InitializeCharts and removed in Dispose.
    /// </summary>
    private OutputCurrentMaxParameter? _outputCurrentMaxParameter;
    private OutputCurrentMinParameter? _outputCurrentMinParameter;
    private IRelayFeatureEnabledParameter? _relayFeatureEnabledParameter;
    /// <summary>
    /// Fetched in AddSliders. If either relay mode parameter is null, UpdateSlidersVisibility
    /// leaves the chart unchanged.
    /// </summary>
    private IRelayMode1Parameter? _relayMode1Parameter;
    private IRelayMode2Parameter? _relayMode2Parameter;

    protected RelayDocViewModelBase(IDeviceModelManager deviceModelManager
        , IChartAreaFactory chartAreaFactory
        , IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory,
        helpTipServiceAllocator)
    {
        DisplayName = DocTitles.RelaySettings;
    }

    // Indicates whether the device stat is monitoring state
    public bool IsMonitoring { get; set; }

    /// <summary>
    /// Removes each handler attached in AddSliders and InitializeCharts before base cleanup, so
    /// later parameter changes no longer reach this view model. The null-conditional calls skip
    /// parameters that were never fetched.
    /// </summary>
    public override void Dispose()
    {
        // Unsubscribe from Relay Modedevice parameter changes
        _relayMode1Parameter?.UnsubscribeValueChanged(OnRelayMode1ParameterChanged);
        _relayMode2Parameter?.UnsubscribeValueChanged(OnRelayMode2ParameterChanged);

        _relayFeatureEnabledParameter?.UnsubscribeValueChanged(OnRelayFeatureChanged);
        _outputCurrentMinParameter?.UnsubscribeValueChanged(OnLimitChanged);
        _outputCurrentMaxParameter?.UnsubscribeValueChanged(OnLimitChanged);

        base.Dispose();
    }

    // Initializes the display value chart.
    protected void InitializeMeasurementValueChart(Enum chartKey)
    {
        InitializeCharts();
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        if (_displayValueChart is null)
        {
            return;
        }

        // Wraps the device's measurement signal in a time-series source and plots it as the
        // chart's single graph.
        var measurementSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
        var signalDataSource =
            new NumericSignalOverTimeDataSource(measurementSignal, 1);
        _displayValueChart.AddGraph("Measurement Value over Time", signalDataSource,
            SignalColors.OverTimeValueColor);
    }

    protected override void InitializeDeviceDocComponents()
    {
        InitializeCharts();
    }

    // Overrides the base method to add the chart sliders.
    protected override void AddChartSlidersToCharts()
    {
        // The base sliders are added first, then the relay set and reset point sliders.
        base.AddChartSlidersToCharts();
        AddSliders();
    }

    // Updates the UI to reflect the relay limits based on device parameters.
    private void AddSliders()
    {
        if (_displayValueChart == null)
        {
            return;
        }

        _relayMode1Parameter = DeviceModel.GetParameter<IRelayMode1Parameter>();
        _relayMode2Parameter = DeviceModel.GetParameter<IRelayMode2Parameter>();
        _relayFeatureEnabledParameter = DeviceModel.GetParameter<IRelayFeatureEnabledParameter>();

        // Subscribe to Relay Type device parameter changes
        _relayMode1Parameter?.SubscribeValueChanged(OnRelayMode1ParameterChanged);
        _relayMode2Parameter?.SubscribeValueChanged(OnRelayMode2ParameterChanged);
        _relayFeatureEnabledParameter?.SubscribeValueChanged(OnRelayFeatureChanged);

        // Brings the sliders in line with the current relay modes at once, without waiting for the
        // first change event.
        UpdateSlidersVisibility();
    }

    private void OnRelayFeatureChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateSlidersVisibility();
    }

    private ChartSliderConfig? CreateRelay1SetpointSliderConfig()
    {
        // IsReadOnly copies IsMonitoring when the config is built. A later change to IsMonitoring
        // only reaches sliders created by the next rebuild. Relay 1 sliders use OkColor and Relay
        // 2 sliders use StationaryValueColor, so the two pairs look different.
        ChartSliderConfig config = new()
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Relay 1 (S)",
            Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>(),
            IsReadOnly = IsMonitoring,
            Color = SignalColors.OkColor
        };

        return config;
    }

    private ChartSliderConfig? CreateRelay1ResetpointSliderConfig()
    {
        ChartSliderConfig config = new()
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Relay 1 (R)",
            Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>(),
            IsReadOnly = IsMonitoring,
            Color = SignalColors.OkColor
        };

        return config;
    }

    private ChartSliderConfig? CreateRelay2SetpointSliderConfig()
    {
        ChartSliderConfig config = new()
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Relay 2 (S)",
            Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>(),
            IsReadOnly = IsMonitoring,
            Color = SignalColors.StationaryValueColor
        };

        return config;
    }

    private ChartSliderConfig? CreateRelay2ResetpointSliderConfig()
    {
        ChartSliderConfig config = new()
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Relay 2 (R)",
            Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>(),
            IsReadOnly = IsMonitoring,
            Color = SignalColors.StationaryValueColor
        };

        return config;
    }

    private void InitializeCharts()
    {
        _outputCurrentMinParameter = DeviceModel.GetParameter<OutputCurrentMinParameter>();
        _outputCurrentMaxParameter = DeviceModel.GetParameter<OutputCurrentMaxParameter>();

        var axisYOne = new ChartAxisConfig("Value", Unit.None);

        var displayValueChartTitle = new ChartTitle("Display Value over Time");
        // The chart is registered as a document component, and the returned instance is kept for
        // graphs, sliders and range updates.
        _displayValueChart =
            AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(displayValueChartTitle,
                axisYOne, CreateChartSettingSelector(ChartKeys.DisplaySettings)));

        // The Y axis unit follows DisplayOutputUnitParameter instead of the fixed Unit.None given
        // above.
        _displayValueChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<DisplayOutputUnitParameter>());

        // The subscription comes first, then the initial range is set from the limits' current
        // values.
        UpdateYAxisRangeSubscriptions();
        UpdateYAxisRange();
    }

    private void UpdateYAxisRange()
    {
        // The null-forgiving reads rely on InitializeCharts having fetched both limits first.
        var min = _outputCurrentMinParameter!.ScaledValue;
        var max = _outputCurrentMaxParameter!.ScaledValue;

        // Swaps reversed limits so the axis range always rises. For example, min 20 and max 4 give
        // an axis from 4 to 20.
        if (min > max)
        {
            min = _outputCurrentMaxParameter.ScaledValue;
            max = _outputCurrentMinParameter.ScaledValue;
        }

        _displayValueChart!.SetAxisYRangeByCode(min, max);
    }

    private void OnRelayMode1ParameterChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateSlidersVisibility();
    }

    private void OnRelayMode2ParameterChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateSlidersVisibility();
    }

    // Updates the visibility of sliders based on the current Relay 1 & 2 mode and Relay 1 & 2.
    private void UpdateSlidersVisibility()
    {
        // Check if _relayMode parameter or display value chart is null, exit early if true
        if (_relayMode1Parameter == null || _relayMode2Parameter == null || _displayValueChart == null)
        {
            return;
        }

        // Each mode is read from the parameter's actual state flag, cast to the relay mode enum.
        var relayMode1 = (RelayModeParameterBase.States)_relayMode1Parameter.ActualStateFlag;
        var relayMode2 = (RelayModeParameterBase.States)_relayMode2Parameter.ActualStateFlag;

        // Clear existing sliders from the chart
        _displayValueChart.ClearSliders();

        // If the relay feature is not enabled, exit early
        if (!IsRelayFeatureEnabled())
        {
            return;
        }

        // Each relay is checked on its own. For example, Relay 1 in WindowMode with Relay 2 in
        // another mode adds only "Relay 1 (S)" and "Relay 1 (R)".
        if (SetPointsAvailable(relayMode1))
        {
            AddSlidersForParameter(_relayMode1Parameter);
        }

        if (SetPointsAvailable(relayMode2))
        {
            AddSlidersForParameter(_relayMode2Parameter);
        }
    }

    // Adds appropriate sliders to the chart based on the provided RelayMode parameter.
    private void AddSlidersForParameter(IDeviceParameter? relayModeParameter)
    {
        if (_displayValueChart == null || relayModeParameter == null)
        {
            return;
        }

        // Reference equality with the stored fields decides which relay's set point parameters to
        // use.
        if (relayModeParameter == _relayMode1Parameter)
        {
            AddSliderIfNotExists(CreateRelay1SetpointSliderConfig());
            AddSliderIfNotExists(CreateRelay1ResetpointSliderConfig());
        }
        else if (relayModeParameter == _relayMode2Parameter)
        {
            AddSliderIfNotExists(CreateRelay2SetpointSliderConfig());
            AddSliderIfNotExists(CreateRelay2ResetpointSliderConfig());
        }
    }

    // Adds a slider to the chart if it's not already added.
    private void AddSliderIfNotExists(ChartSliderConfig? config)
    {
        // The title is the key, so a slider with the same title is never added twice. The
        // null-forgiving on config relies on every Create…SliderConfig method returning a config.
        if (GetChartSliderByTitle(config!.Title) == null)
        {
            _displayValueChart!.AddSlider(config);
        }
    }

    // Retrieves a chart slider by its title if it exists.
    private IChartSlider? GetChartSliderByTitle(string title)
    {
        // Returns null when the chart does not exist or no slider has that title.
        return _displayValueChart?.Sliders.FirstOrDefault(slider => slider.Title == title);
    }

    private bool IsRelayFeatureEnabled()
    {
        // Relay sliders are allowed only when this parameter exists and its Licensed state is
        // active.
        var relayFeatureEnabledParameter = DeviceModel.GetParameter<RelayFeatureEnabledParameter>();

        return relayFeatureEnabledParameter != null &&
               relayFeatureEnabledParameter.IsStateActive(RelayFeatureEnabledParameter.States.Licensed);
    }

    private void UpdateYAxisRangeSubscriptions()
    {
        // Both limits share one handler, because any change to either limit recomputes the whole
        // range.
        _outputCurrentMinParameter.SubscribeValueChanged(OnLimitChanged);
        _outputCurrentMaxParameter.SubscribeValueChanged(OnLimitChanged);
    }

    private void OnLimitChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateYAxisRange();
    }

    private static bool SetPointsAvailable(RelayModeParameterBase.States relayMode)
    {
        // Only SetpointResetpoint and WindowMode use set and reset points. Every other mode gets
        // no sliders.
        return relayMode == RelayModeParameterBase.States.SetpointResetpoint ||
               relayMode == RelayModeParameterBase.States.WindowMode;
    }
}
