/*
 * Draws one line chart of a device channel's measured value over time and keeps its title, Y axis
 * unit and Y range in step with the device. A subclass first assigns MeasurementNumericSignal and,
 * for RTD-based models, the analog mode and calculated temperature parameters.
 * InitializeDeviceDocComponents then builds the chart from the signal's unit and min/max, and
 * AddValueOverTimeGraphsToCharts attaches the signal to that chart as data. Activation subscribes
 * to unit, base-signal and analog-mode events, and deactivation removes the same handlers. The
 * handlers share _measurementUnit, where Unit.None stands for an inactive channel and gives the
 * title "Inactive".
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.AxMvp.Base;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;

public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<AxMvpDeviceModelBase>
{
    #region Constructors

    /// <summary>
    /// Only keeps the factory; the chart itself is created later, in InitializeDeviceDocComponents.
    /// </summary>
    protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    #endregion

    #region Properties & Indexers

    public override int SortingIndex => 1;

    protected INumericSignal MeasurementNumericSignal { get; set; }

    protected IAnalogModeParameter AnalogModeParameter { get; set; }

    protected ICalculatedTemperatureParameterBase CalculatedTemperatureParameter { get; set; }

    protected abstract bool IsMonitoringDoc { get; }

    #endregion

    #region Methods

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is Parametrization.SubDocs.MeasurementChannels.ChannelParametrizationTabbedDocViewModel;
    }

    #endregion

    #region Protected Methods

    protected override void InitializeDeviceDocComponents()
    {
        // Precondition: the subclass must already have set MeasurementNumericSignal to a signal
        // that implements IHaveUnit and IHaveRangeLimit, or these casts throw. The Y axis starts
        // at the signal's MinValue..MaxValue range.
        _measurementUnit = ((IHaveUnit)MeasurementNumericSignal).Unit;

        var axisConfig = new ChartAxisConfig(_measurementUnit.GetPhysicalQuantity(), _measurementUnit,
            ((IHaveRangeLimit)MeasurementNumericSignal).MinValue, ((IHaveRangeLimit)MeasurementNumericSignal).MaxValue);
        _measurementValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle(GetChartTitle(_measurementUnit)),
            axisConfig, CreateChartSettingSelector(ChartKeys.MeasurementValue)));
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // Must run after InitializeDeviceDocComponents, because the graph goes into the chart
        // created there.
        var values = new NumericSignalOverTimeDataSource(MeasurementNumericSignal, 1);
        _measurementValueChart.AddGraph(_measurementUnit.GetPhysicalQuantity(), values, SignalColors.OverTimeValueColor);
    }

    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        await base.OnActivateAsync(cancellationToken);
        // Reapplies the axis label and unit from _measurementUnit once base activation has
        // finished.
        UpdateMeasurementChart();
    }

    protected override void ActivateContent()
    {
        base.ActivateContent();

        if (MeasurementNumericSignal != null)
        {
            ((IHaveUnit)MeasurementNumericSignal).UnitChanged += MeasurementNumericSignal_OnUnitChanged;
            MeasurementNumericSignal.BaseSignalChanged += MeasurementNumericSignal_OnBaseSignalChanged;
        }

        if (AnalogModeParameter != null)
            AnalogModeParameter.ValueChanged += AnalogModeParameter_OnValueChanged;

        if (CalculatedTemperatureParameter != null)
        {
            ((IHaveUnit)CalculatedTemperatureParameter).UnitChanged += CalculatedTemperatureParameter_OnUnitChanged;
            // Applies the calculated temperature limiter's Min/Max to the Y axis right away,
            // replacing the signal range set when the chart was created.
            UpdateTemperatureLimit();
        }

        UpdateMeasurementChart();
    }

    protected override void DeactivateContent()
    {
        base.DeactivateContent();

        // Removes exactly the handlers added in ActivateContent. Without this, each reactivation
        // would add another copy, and a single event would then update the chart several times.
        if (MeasurementNumericSignal != null)
        {
            ((IHaveUnit)MeasurementNumericSignal).UnitChanged -= MeasurementNumericSignal_OnUnitChanged;
            MeasurementNumericSignal.BaseSignalChanged -= MeasurementNumericSignal_OnBaseSignalChanged;
        }

        if (AnalogModeParameter != null)
            AnalogModeParameter.ValueChanged -= AnalogModeParameter_OnValueChanged;

        if (CalculatedTemperatureParameter != null)
            ((IHaveUnit)CalculatedTemperatureParameter).UnitChanged -= CalculatedTemperatureParameter_OnUnitChanged;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// True only for RTD-based device models; the channel subclasses fetch the temperature
    /// parameters only in that case.
    /// </summary>
    protected bool IsTemperatureMeasurementAvailable() => DeviceModel is AxMvpDeviceModelRtdBase;

    private void CalculatedTemperatureParameter_OnUnitChanged(object sender, UnitChangedEventArgs e)
    {
        UpdateTemperatureLimit();
    }

    private void UpdateTemperatureLimit()
    {
        if (CalculatedTemperatureParameter == null)
            return;

        _measurementValueChart.SetAxisYRangeByCode(CalculatedTemperatureParameter.Limiter.Min,
            CalculatedTemperatureParameter.Limiter.Max);
    }

    /// <summary>
    /// Unit.None marks the channel as inactive, and GetChartTitle turns it into the "Inactive"
    /// title.
    /// </summary>
    private void AnalogModeParameter_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        Unit newUnit;

        if (IsTemperatureMeasurementInactive())
        {
            newUnit = Unit.None;
        }
        else
        {
            newUnit = ((IHaveUnit)MeasurementNumericSignal).Unit;
        }

        // Must run before _measurementUnit is overwritten, because the title check compares
        // against the stored unit. For example, a stored Unit.None followed by a new non-None unit
        // replaces "Inactive" with "<quantity> over Time".
        UpdateChartTitleIfNecessary(newUnit);
        _measurementUnit = newUnit;
    }

    private void MeasurementNumericSignal_OnBaseSignalChanged(object sender, EventArgs e)
    {
        // While the channel is inactive, the Y range is left alone. Otherwise it is reset to the
        // signal's MinValue..MaxValue, which also replaces any temperature limiter range.
        if (_measurementUnit == Unit.None)
            return;

        _measurementValueChart.SetAxisYRangeByCode(MeasurementNumericSignal.MinValue, MeasurementNumericSignal.MaxValue);
    }

    private void MeasurementNumericSignal_OnUnitChanged(object sender, UnitChangedEventArgs e)
    {
        // An inactive RTD channel ignores unit changes, so its "Inactive" title and Unit.None stay
        // until the analog mode changes.
        if (IsTemperatureMeasurementAvailable() && IsTemperatureMeasurementInactive())
            return;

        UpdateChartTitleIfNecessary(e.Unit);
        _measurementUnit = e.Unit;

        UpdateMeasurementChart();
    }

    private void UpdateMeasurementChart()
    {
        // Keeps the axis label and unit in step with _measurementUnit; this runs on activation and
        // after each accepted unit change.
        _measurementValueChart.AxisYLabel = _measurementUnit.GetPhysicalQuantity();
        _measurementValueChart.AxisYUnit = _measurementUnit;
    }

    private void UpdateChartTitleIfNecessary(Unit newUnit)
    {
        if (newUnit == _measurementUnit)
            return;

        _measurementValueChart.Title = GetChartTitle(newUnit);
    }

    /// <summary>
    /// Example: a unit whose physical quantity is Temperature yields "Temperature over Time";
    /// Unit.None yields "Inactive".
    /// </summary>
    private string GetChartTitle(Unit unit)
    {
        if (unit == Unit.None)
            return "Inactive";

        return $"{unit.GetPhysicalQuantity()} over Time";
    }

    /// <summary>
    /// A null AnalogModeParameter, as on non-RTD models, gives false, because null == true is
    /// false.
    /// </summary>
    private bool IsTemperatureMeasurementInactive() => AnalogModeParameter?.IsInactive() == true;

    #endregion

    #region Fields

    private readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// The current Y unit shared by all handlers; it is Unit.None while the channel is inactive.
    /// </summary>
    private Unit _measurementUnit;

    /// <summary>
    /// Null until InitializeDeviceDocComponents runs; the handlers and update methods use it, so
    /// they depend on that call having happened.
    /// </summary>
    private ILineOverTimeChartAreaViewModel _measurementValueChart;

    #endregion
}
