/*
 * Shared base for switch documents. A binary chart shows the switch state over time, and a line
 * chart shows the switch's source signal, chosen by a ConditionalChartSourceSelector from the
 * descriptions a subclass provides. InitializeDeviceDocComponents builds both charts, binds their
 * time controls and subscribes to the subclass's state parameter so that SubTitle follows its
 * state title. AddValueOverTimeGraphsToCharts then sets the binary graph and starts the selector.
 * Disposal releases the selector and the subscription before the base disposes its components.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;

public abstract class SscDocViewModelBase : DeviceDocBaseViewModel<ConductivityDeviceModelBase>, IHaveSubTitle
{
    private readonly IChartAreaFactory _chartAreaFactory;

    private ConditionalChartSourceSelector _conditionalChartSourceSelector;

    private IBinaryLineOverTimeChartAreaViewModel _sscBinaryLineChartAreaVm;

    private string _subTitle;

    private ILongParameter _subTitleStateParameter;

    private ILineOverTimeChartAreaViewModel _switchSourceChart;

    protected SscDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager) =>
        _chartAreaFactory = chartAreaFactory;

    /// <summary>
    /// Defaults to the document's display name; subclasses may supply a different chart title.
    /// </summary>
    protected virtual string SscBinaryChartTitle => DisplayName;

    /// <summary>
    /// False by default; subclasses pass it on when the source descriptions are built.
    /// </summary>
    protected virtual bool IsMonitoring => false;

    protected abstract ParameterCollection SscParameterCollection { get; }

    public string SubTitle
    {
        get => _subTitle;
        private set => Set(ref _subTitle, value);
    }

    protected abstract ILongParameter GetStateParameterForSubTitle();

    protected abstract IStateSignal GetSscStateSignal();

    protected abstract Enum GetSscChartKey();

    protected abstract IEnumerable<ConditionalChartSource> GetSourceDescriptions();

    protected override void DisposeDeviceDocComponents()
    {
        // Setting the field to null after disposing means a repeated dispose call skips the
        // selector.
        _conditionalChartSourceSelector?.Dispose();
        _conditionalChartSourceSelector = null;

        // Skips unsubscribing when disposal happens before initialization set the parameter.
        if (_subTitleStateParameter is not null)
        {
            _subTitleStateParameter.ValueChanged -= SubTitleStateParameter_ValueChanged;
        }

        base.DisposeDeviceDocComponents();
    }

    protected override void InitializeDeviceDocComponents()
    {
        // The charts and the selector are created first, because AddValueOverTimeGraphsToCharts
        // relies on both fields.
        InitializeCharts();

        _subTitleStateParameter = GetStateParameterForSubTitle();
        _subTitleStateParameter.ValueChanged += SubTitleStateParameter_ValueChanged;

        // Sets the subtitle once at startup, since the handler only runs on later changes.
        UpdateSubTitle();
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        var binaryDataSource = new BinaryOverTimeSignalDataSource(GetSscStateSignal(), false);
        // SetGraph is used rather than AddGraph, and the binary state is drawn in the alert color.
        _sscBinaryLineChartAreaVm.SetGraph(
            SscBinaryChartTitle,
            binaryDataSource,
            SignalColors.AlertColor);

        // Started only after initialization has created the selector with the source chart and
        // descriptions.
        _conditionalChartSourceSelector.Init();
    }

    private void SubTitleStateParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateSubTitle();
    }

    private void UpdateSubTitle()
    {
        SubTitle = _subTitleStateParameter.ActualStateTitle;
    }

    private void InitializeCharts()
    {
        // The binary chart's title is the switch chart title followed by " State over Time".
        var title = new ChartTitle(SscBinaryChartTitle + " State over Time");
        _sscBinaryLineChartAreaVm =
            AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(title,
                CreateChartSettingSelector(GetSscChartKey())));

        // The source chart starts with an empty title and no unit; this class never fills them in
        // later.
        var chartTitle = new ChartTitle(string.Empty);
        var chartAxisConfig = new ChartAxisConfig(string.Empty, Unit.None);
        var chartSettingSelector = CreateChartSettingSelector(ChartKeys.SwitchSource);
        _switchSourceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
            chartTitle, chartAxisConfig, chartSettingSelector));

        // GetSourceDescriptions is called once here, so the selector works from the descriptions
        // returned at initialization.
        _conditionalChartSourceSelector =
            new ConditionalChartSourceSelector(_switchSourceChart, GetSourceDescriptions());

        ChartUtils.BindFunctionOfTimeControlsReciprocal(
            _sscBinaryLineChartAreaVm as IHaveTimeControls,
            _switchSourceChart as IHaveTimeControls);
    }
}
