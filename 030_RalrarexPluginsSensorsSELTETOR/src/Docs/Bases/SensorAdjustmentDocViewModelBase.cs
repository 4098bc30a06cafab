/*
 * Defines the sensor adjustment doc on top of the process value chart doc. It looks up the unit,
 * offset and sensitivity parameters, then adds the adjustment chart, its sliders and a stationary
 * line graph. It also wires parameter change events while the content is active. Each override
 * calls the base class, before or after its own work. The parameter fields must be filled before
 * ActivateContent runs, and the chart must exist before sliders and graphs are added to it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;

public abstract partial class SensorAdjustmentDocViewModelBase : ProcessValueChartDocViewModelBase
{
    /// <summary>
    /// These fields are assigned in InitializeEssentialParameters and read by the slider delegates
    /// and update methods in the chart partial.
    /// </summary>
    private ICsNominalSensitivityParameter _nominalSensitivityParameter;
    private ICsProcessValueUnitParameter _processValueUnitParameter;
    /// <summary>
    /// This handler is created in SetChartSliderToSensorAdjustmentChart and receives the recomputed
    /// sum from UpdateSensitivityAndOffsetSlider.
    /// </summary>
    private NumericDeviceDependentValueHandler<float> _sensitivityAndOffsetValueHandler;
    /// <summary>
    /// This field is set in InitializeSensorAdjustmentChart and cleared in
    /// DisposeDeviceDocComponents.
    /// </summary>
    private IStationaryChartAreaViewModel _sensorAdjustmentChart;
    private ICsTransducerOffsetParameter _transducerOffsetParameter;

    protected SensorAdjustmentDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = Visuals.SensorPlugin.Docs.DocTitles.SensorAdjustment;
    }

    public override int SortingIndex => 0;

    protected override void ActivateContent()
    {
        UpdateLabelOnSensorAdjustmentChart();
        UpdateUnitOnSensorAdjustmentChart();

        // The combined slider is synced to the current parameter values before the change events
        // are subscribed.
        UpdateSensitivityAndOffsetSlider();

        // Removing each handler before adding it keeps it attached only once, even if
        // ActivateContent runs again without a DeactivateContent in between; removing a handler
        // that is not attached has no effect.
        MdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        MdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

        _processValueUnitParameter.ValueChanged -= ProcessValueUnitParameter_ValueChanged;
        _processValueUnitParameter.ValueChanged += ProcessValueUnitParameter_ValueChanged;

        _transducerOffsetParameter.ValueChanged -= TransducerOffsetParameter_ValueChanged;
        _transducerOffsetParameter.ValueChanged += TransducerOffsetParameter_ValueChanged;

        _nominalSensitivityParameter.ValueChanged -= NominalSensitivityParameter_ValueChanged;
        _nominalSensitivityParameter.ValueChanged += NominalSensitivityParameter_ValueChanged;

        base.ActivateContent();
    }

    protected override void DeactivateContent()
    {
        // The null checks let deactivation run even when these fields were never assigned.
        if (MdcSourceParameter != null) MdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        if (_processValueUnitParameter != null) _processValueUnitParameter.ValueChanged -= ProcessValueUnitParameter_ValueChanged;

        if (_transducerOffsetParameter != null) _transducerOffsetParameter.ValueChanged -= TransducerOffsetParameter_ValueChanged;
        if (_nominalSensitivityParameter != null) _nominalSensitivityParameter.ValueChanged -= NominalSensitivityParameter_ValueChanged;

        base.DeactivateContent();
    }

    protected override void InitializeEssentialParameters()
    {
        base.InitializeEssentialParameters();

        _processValueUnitParameter = DeviceModel.GetParameter<ICsProcessValueUnitParameter>();

        _transducerOffsetParameter = DeviceModel.GetParameter<ICsTransducerOffsetParameter>();

        _nominalSensitivityParameter = DeviceModel.GetParameter<ICsNominalSensitivityParameter>();
    }

    protected override void InitializeDeviceDocComponents()
    {
        // The adjustment chart is created before the base components, so the later slider and
        // graph steps find it.
        InitializeSensorAdjustmentChart();

        base.InitializeDeviceDocComponents();
    }

    protected override void AddChartSlidersToCharts()
    {
        SetChartSliderToSensorAdjustmentChart();

        base.AddChartSlidersToCharts();
    }

    protected override void DisposeDeviceDocComponents()
    {
        // The base disposal runs first and the field is cleared afterwards, so
        // InitializeSensorAdjustmentChart must run again before the chart is used.
        base.DisposeDeviceDocComponents();

        _sensorAdjustmentChart = null;
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        base.AddValueOverTimeGraphsToCharts();

        // These parameters are fetched again rather than taken from the fields. The nominal
        // process value sets the Y maximum, the nominal sensitivity sets the X maximum, and the
        // transducer offset shifts X.
        var nominalProcessValueParameter = DeviceModel.GetParameter<ICsNominalProcessValueParameter>();
        var nominalSensitivityParameter = DeviceModel.GetParameter<ICsNominalSensitivityParameter>();
        var transducerOffsetParameter = DeviceModel.GetParameter<ICsTransducerOffsetParameter>();
        var dataSource = new MaxXyValueAndOffsetStationaryDataSource(new()
        {
            MaxValueParameterOnY = nominalProcessValueParameter,
            MaxValueParameterOnX = nominalSensitivityParameter,
            OffsetParameterOnX = transducerOffsetParameter,
        });

        _sensorAdjustmentChart.AddLineGraph(string.Empty, dataSource, SignalColors.StationaryValueColor);

        // The toolbar is shown, but without the pause, rectangle zoom and save options.
        _sensorAdjustmentChart.IsToolbarVisible = true;
        _sensorAdjustmentChart.HasToolbarPauseOption = false;
        _sensorAdjustmentChart.HasToolbarRectangleZoomOption = false;
        _sensorAdjustmentChart.HasToolbarSaveOption = false;
    }
}
