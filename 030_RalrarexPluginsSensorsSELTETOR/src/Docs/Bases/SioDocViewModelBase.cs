/*
 * Builds one binary over-time chart per switching I/O channel (SIO 1 and SIO 2), showing whichever
 * device state the channel's function-selection parameter picks: SSC 1 state, SSC 2 state, the
 * alarm bit or the quality bit. Two sets of flags drive everything. The "ShouldBeActive" flags
 * read the parameters, and the "IsActive" flags read the Tag stored on each existing chart. The
 * base class's mismatch checks compare the two sets to decide when charts must be rebuilt. The
 * parameters are fetched in InitializeDeviceDocComponents before any chart is made.
 * ActivateContent then subscribes to their ValueChanged events, so a change in the selected
 * function triggers UpdateActiveCharts and a fresh activation.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;

/// <summary>
/// Abstract base for SIO documents; it only claims items for device models 60005 and 60011, in
/// either a monitoring or a parametrization tab.
/// </summary>
public abstract class SioDocViewModelBase : ProcessValueChartDocViewModelBase, IDependOnItemAndModel
{
    /// <summary>
    /// Kept separately from the base class so the SIO charts can be created with the same factory
    /// the base receives.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// Null until InitializeSio1Chart creates it, and reset to null on disposal; its Tag holds the
    /// States value it was built for.
    /// </summary>
    private IBinaryLineOverTimeChartAreaViewModel _sio1BinaryChart;
    /// <summary>
    /// Fetched in InitializeEssentialParameters; every "ShouldBeActive" flag for SIO 1 dereferences
    /// it without a null check.
    /// </summary>
    private ISio1FunctionSelectionParameter _sio1FunctionSelectionParameter;
    private IBinaryLineOverTimeChartAreaViewModel _sio2BinaryChart;
    private ISio2FunctionSelectionParameter _sio2FunctionSelectionParameter;

    protected SioDocViewModelBase(
    IDeviceModelManager deviceModelManager,
    IChartAreaFactory chartAreaFactory)
    : base(deviceModelManager, chartAreaFactory)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    /// <summary>
    /// True when the SIO 1 parameter selects any of the four charted functions, so
    /// InitializeSio1Chart will create a chart.
    /// </summary>
    private bool Sio1ChartShouldBeActive =>
    Ssc1Sio1ChartShouldBeActive
    || Ssc2Sio1ChartShouldBeActive
    || AlarmSio1ChartShouldBeActive
    || QualitySio1ChartShouldBeActive;

    private bool Ssc1Sio1ChartShouldBeActive => _sio1FunctionSelectionParameter.IsSsc1Active();
    private bool Ssc2Sio1ChartShouldBeActive => _sio1FunctionSelectionParameter.IsSsc2Active();
    private bool AlarmSio1ChartShouldBeActive => _sio1FunctionSelectionParameter.IsAlarmBitActive();
    private bool QualitySio1ChartShouldBeActive => _sio1FunctionSelectionParameter.IsQualityBitActive();

    private bool Sio2ChartShouldBeActive =>
        Ssc1Sio2ChartShouldBeActive
        || Ssc2Sio2ChartShouldBeActive
        || AlarmSio2ChartShouldBeActive
        || QualitySio2ChartShouldBeActive;
    
    private bool Ssc1Sio2ChartShouldBeActive => _sio2FunctionSelectionParameter.IsSsc1Active();
    private bool Ssc2Sio2ChartShouldBeActive => _sio2FunctionSelectionParameter.IsSsc2Active();
    private bool AlarmSio2ChartShouldBeActive => _sio2FunctionSelectionParameter.IsAlarmBitActive();
    private bool QualitySio2ChartShouldBeActive => _sio2FunctionSelectionParameter.IsQualityBitActive();

    /// <summary>
    /// Describes the chart that actually exists, as opposed to the "ShouldBeActive" flags, which
    /// describe the configured one.
    /// </summary>
    private bool Sio1ChartIsActive =>
    Ssc1Sio1ChartIsActive
    || Ssc2Sio1ChartIsActive
    || AlarmSio1ChartIsActive
    || QualitySio1ChartIsActive;

    /// <summary>
    /// A missing chart yields false through the null-conditional and "??", so these flags are safe
    /// to read after DisposeDeviceDocComponents clears the fields.
    /// </summary>
    private bool Ssc1Sio1ChartIsActive => _sio1BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.SswitchingOutput1) ?? false;
    private bool Ssc2Sio1ChartIsActive => _sio1BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.SswitchingOutput2) ?? false;
    private bool AlarmSio1ChartIsActive => _sio1BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.Dalarm) ?? false;
    private bool QualitySio1ChartIsActive => _sio1BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.SqualityBit) ?? false;
    
    private bool Sio2ChartIsActive =>
        Ssc1Sio2ChartIsActive
        || Ssc2Sio2ChartIsActive
        || AlarmSio2ChartIsActive
        || QualitySio2ChartIsActive;
    
    private bool Ssc1Sio2ChartIsActive => _sio2BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.SswitchingOutput1) ?? false;
    private bool Ssc2Sio2ChartIsActive => _sio2BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.SswitchingOutput2) ?? false;
    private bool AlarmSio2ChartIsActive => _sio2BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.Dalarm) ?? false;
    private bool QualitySio2ChartIsActive => _sio2BinaryChart?.Tag.Equals(SioFunctionSelectionParameterBase.States.SqualityBit) ?? false;

    /// <summary>
    /// Accepts only IO-Link sensors. The "is A or B" pattern binds to the device model before
    /// "&amp;&amp;", so both the tab type and the model must match. For example, a monitoring doc
    /// with a MonitoringTabbedDocViewModel and model 60011 returns true, while the same model in a
    /// ParametrizationTabbedDocViewModel returns false.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is not IIoLinkSensor sensor)
        {
            return false;
        }

        if (IsMonitoringDoc)
        {
            return item is MonitoringTabbedDocViewModel
            && GetDeviceModelFor(sensor) is SELTETORDeviceModel60005 or SELTETORDeviceModel60011;
        }

        return item is ParametrizationTabbedDocViewModel
        && GetDeviceModelFor(sensor) is SELTETORDeviceModel60005 or SELTETORDeviceModel60011;
    }

    /// <summary>
    /// Requires the parameter fields to be populated already, since they are dereferenced directly.
    /// Removing the handler before adding it keeps exactly one subscription, which matters because
    /// the ValueChanged handlers call ActivateContent again.
    /// </summary>
    protected override void ActivateContent()
    {
        _sio1FunctionSelectionParameter.ValueChanged -= Sio1FunctionSelectionParameter_ValueChanged;
        _sio1FunctionSelectionParameter.ValueChanged += Sio1FunctionSelectionParameter_ValueChanged;

        _sio2FunctionSelectionParameter.ValueChanged -= Sio2FunctionSelectionParameter_ValueChanged;
        _sio2FunctionSelectionParameter.ValueChanged += Sio2FunctionSelectionParameter_ValueChanged;

        base.ActivateContent();
    }

    /// <summary>
    /// The null checks allow deactivation even when InitializeEssentialParameters never ran,
    /// leaving the parameter fields null.
    /// </summary>
    protected override void DeactivateContent()
    {
        base.DeactivateContent();

        if (_sio1FunctionSelectionParameter != null)
        {
            _sio1FunctionSelectionParameter.ValueChanged -= Sio1FunctionSelectionParameter_ValueChanged;
        }

        if (_sio2FunctionSelectionParameter != null)
        {
            _sio2FunctionSelectionParameter.ValueChanged -= Sio2FunctionSelectionParameter_ValueChanged;
        }
    }

    /// <summary>
    /// The parameters must be fetched first, because each "ShouldBeActive" property dereferences
    /// them. A channel whose parameter selects none of the four functions gets no chart at all.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();

        if (Sio1ChartShouldBeActive)
        {
            InitializeSio1Chart();
        }

        if (Sio2ChartShouldBeActive)
        {
            InitializeSio2Chart();
        }

        base.InitializeDeviceDocComponents();
    }

    /// <summary>
    /// Only the references are cleared here; the charts were registered through
    /// AddDeviceDocComponent. Afterwards every "IsActive" flag reads false until new charts are
    /// created.
    /// </summary>
    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();

        _sio1BinaryChart = null;
        _sio2BinaryChart = null;
    }

    /// <summary>
    /// Graphs are attached only to charts that exist; a channel without a chart is skipped.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        base.AddValueOverTimeGraphsToCharts();

        if (Sio1ChartIsActive)
        {
            SetLineGraphToSio1Chart();
        }

        if (Sio2ChartIsActive)
        {
            SetLineGraphToSio2Chart();
        }
    }

    /// <summary>
    /// Each clause "!Should || Is" fails only when a function is selected but the chart does not
    /// show it. Example: SIO 1 is set to the alarm bit while the chart is tagged SswitchingOutput1.
    /// AlarmSio1ChartShouldBeActive is true and AlarmSio1ChartIsActive is false, so the condition
    /// fails and true is returned. When every clause holds, the base class decides.
    /// </summary>
    protected override bool ChartIsActiveButNotInitialized()
    {
        if ((!Sio1ChartShouldBeActive || Sio1ChartIsActive)
        && (!Ssc1Sio1ChartShouldBeActive || Ssc1Sio1ChartIsActive)
        && (!Ssc2Sio1ChartShouldBeActive || Ssc2Sio1ChartIsActive)
        && (!AlarmSio1ChartShouldBeActive || AlarmSio1ChartIsActive)
        && (!QualitySio1ChartShouldBeActive || QualitySio1ChartIsActive)
        && (!Sio2ChartShouldBeActive || Sio2ChartIsActive)
        && (!Ssc1Sio2ChartShouldBeActive || Ssc1Sio2ChartIsActive)
        && (!Ssc2Sio2ChartShouldBeActive || Ssc2Sio2ChartIsActive)
        && (!AlarmSio2ChartShouldBeActive || AlarmSio2ChartIsActive)
        && (!QualitySio2ChartShouldBeActive || QualitySio2ChartIsActive))
        {
            return base.ChartIsActiveButNotInitialized();
        }

        return true;
    }

    /// <summary>
    /// This mirrors the check above: each clause "Should || !Is" fails only when a chart shows a
    /// function no longer selected. Example: the SIO 2 chart is tagged Dalarm and the parameter now
    /// selects the quality bit. AlarmSio2ChartShouldBeActive is false and AlarmSio2ChartIsActive is
    /// true, so true is returned.
    /// </summary>
    protected override bool ChartIsNotActiveButInitialized()
    {
        if ((Sio1ChartShouldBeActive || !Sio1ChartIsActive)
        && (Ssc1Sio1ChartShouldBeActive || !Ssc1Sio1ChartIsActive)
        && (Ssc2Sio1ChartShouldBeActive || !Ssc2Sio1ChartIsActive)
        && (AlarmSio1ChartShouldBeActive || !AlarmSio1ChartIsActive)
        && (QualitySio1ChartShouldBeActive || !QualitySio1ChartIsActive)
        && (Sio2ChartShouldBeActive || !Sio2ChartIsActive)
        && (Ssc1Sio2ChartShouldBeActive || !Ssc1Sio2ChartIsActive)
        && (Ssc2Sio2ChartShouldBeActive || !Ssc2Sio2ChartIsActive)
        && (AlarmSio2ChartShouldBeActive || !AlarmSio2ChartIsActive)
        && (QualitySio2ChartShouldBeActive || !QualitySio2ChartIsActive))
        {
            return base.ChartIsNotActiveButInitialized();
        }

        return true;
    }

    /// <summary>
    /// Reads both function-selection parameters from the current DeviceModel; it is called on every
    /// initialization, so the fields follow a replaced device model.
    /// </summary>
    private void InitializeEssentialParameters()
    {
        _sio1FunctionSelectionParameter = DeviceModel.GetParameter<ISio1FunctionSelectionParameter>();
        _sio2FunctionSelectionParameter = DeviceModel.GetParameter<ISio2FunctionSelectionParameter>();
    }

    /// <summary>
    /// Clearing first means a repeated call replaces the graph instead of adding another one. The
    /// Tag picks the source signal, and the Tag's description is used as the graph name. A Tag
    /// matching none of the four states leaves the chart empty.
    /// </summary>
    private void SetLineGraphToSio1Chart()
    {
        _sio1BinaryChart.ClearGraphs();

        BinaryOverTimeSignalDataSource dataSource = null;

        if (Ssc1Sio1ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc1StateSignal>(), false);
        }
        else if (Ssc2Sio1ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc2StateSignal>(), false);
        }
        else if (AlarmSio1ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IAlarmStateSignal>(), false);
        }
        else if (QualitySio1ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IQualityBitStateSignal>(), false);
        }

        if (dataSource != null)
        {
            _sio1BinaryChart.SetGraph(((SioFunctionSelectionParameterBase.States)_sio1BinaryChart.Tag).GetDescription(), dataSource, SignalColors.AlertColor);
        }
    }

    private void SetLineGraphToSio2Chart()
    {
        _sio2BinaryChart.ClearGraphs();

        BinaryOverTimeSignalDataSource dataSource = null;

        if (Ssc1Sio2ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc1StateSignal>(), false);
        }
        else if (Ssc2Sio2ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<ISsc2StateSignal>(), false);
        }
        else if (AlarmSio2ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IAlarmStateSignal>(), false);
        }
        else if (QualitySio2ChartIsActive)
        {
            dataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IQualityBitStateSignal>(), false);
        }

        if (dataSource != null)
        {
            _sio2BinaryChart.SetGraph(((SioFunctionSelectionParameterBase.States)_sio2BinaryChart.Tag).GetDescription(), dataSource, SignalColors.AlertColor);
        }
    }

    /// <summary>
    /// The branches are tested in the order SSC 1, SSC 2, alarm, quality, so only the first
    /// selected function gets a chart. The Tag set after creation is what the "IsActive" flags and
    /// SetLineGraphToSio1Chart later read.
    /// </summary>
    private void InitializeSio1Chart()
    {
        if (Ssc1Sio1ChartShouldBeActive)
        {
            _sio1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 1 State over Time as SIO 1 Function"), CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
            _sio1BinaryChart.Tag = SioFunctionSelectionParameterBase.States.SswitchingOutput1;
        }
        else if (Ssc2Sio1ChartShouldBeActive)
        {
            _sio1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 2 State over Time as SIO 1 Function"), CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
            _sio1BinaryChart.Tag = SioFunctionSelectionParameterBase.States.SswitchingOutput2;
        }
        else if (AlarmSio1ChartShouldBeActive)
        {
            _sio1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("Alarm Bit over Time as SIO 1 Function"), CreateChartSettingSelector(ChartKeys.AlarmBit)));
            _sio1BinaryChart.Tag = SioFunctionSelectionParameterBase.States.Dalarm;
        }
        else if (QualitySio1ChartShouldBeActive)
        {
            _sio1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("Quality Bit over Time as SIO 1 Function"), CreateChartSettingSelector(ChartKeys.QualityBit)));
            _sio1BinaryChart.Tag = SioFunctionSelectionParameterBase.States.SqualityBit;
        }
    }

    /// <summary>
    /// Same selection order and tagging as InitializeSio1Chart, but driven by the SIO 2 parameter.
    /// It uses the same chart setting keys as SIO 1.
    /// </summary>
    private void InitializeSio2Chart()
    {
        if (Ssc1Sio2ChartShouldBeActive)
        {
            _sio2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 1 State over Time as SIO 2 Function"), CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
            _sio2BinaryChart.Tag = SioFunctionSelectionParameterBase.States.SswitchingOutput1;
        }
        else if (Ssc2Sio2ChartShouldBeActive)
        {
            _sio2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("SSC 2 State over Time as SIO 2 Function"), CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
            _sio2BinaryChart.Tag = SioFunctionSelectionParameterBase.States.SswitchingOutput2;
        }
        else if (AlarmSio2ChartShouldBeActive)
        {
            _sio2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("Alarm Bit over Time as SIO 2 Function"), CreateChartSettingSelector(ChartKeys.AlarmBit)));
            _sio2BinaryChart.Tag = SioFunctionSelectionParameterBase.States.Dalarm;
        }
        else if (QualitySio2ChartShouldBeActive)
        {
            _sio2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(new ChartTitle("Quality Bit over Time as SIO 2 Function"), CreateChartSettingSelector(ChartKeys.QualityBit)));
            _sio2BinaryChart.Tag = SioFunctionSelectionParameterBase.States.SqualityBit;
        }
    }

    /// <summary>
    /// Reacts to a change of SIO 1's function by letting the base re-evaluate the charts, then
    /// re-running ActivateContent, which re-subscribes once and activates the base content again.
    /// </summary>
    private void Sio1FunctionSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveCharts();
        ActivateContent();
    }

    private void Sio2FunctionSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveCharts();
        ActivateContent();
    }
}
