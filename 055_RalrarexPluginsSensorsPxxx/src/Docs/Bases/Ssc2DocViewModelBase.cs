/*
 * Mirrors the SSC 1 doc view model for SSC 2. It sets the SSC 2 title and chart key, associates
 * with the parametrization or monitoring tabbed doc depending on the mode, plots the
 * Ssc2StateSignal as a binary line in the alert color, and binds sliders to the SSC 2 switch mode,
 * polarity and set point parameters. The chart field is filled in InitializeSscBinaryChart and
 * read in AddValueOverTimeGraphsToCharts, so that order decides whether the state graph appears.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs.SSC;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;

public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
{
    protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
        DisplayName = DocTitles.Ssc2;
    }

    /// <summary>
    /// Returns 1, unlike the 0 of the SSC 1 doc, so the two docs get distinct sort positions.
    /// </summary>
    public override int SortingIndex => 1;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // When IsMonitoring is false, only a parametrization tabbed doc matches. Otherwise only a
        // monitoring tabbed doc matches.
        if (!IsMonitoring)
            return item is SscParametrizationTabbedDocViewModel;

        return item is SscMonitoringTabbedDocViewModel;
    }

    protected override void InitializeSscBinaryChart()
    {
        var chartDefinition = new ChartDefinition
        {
            ChartTitle = "SSC 2 State over Time",
            ChartIdentifier = ChartKeys.Ssc2Binary
        };

        // Keeps the chart area in the base class field, and the later graph step relies on that
        // field being non-null.
        _sscBinaryLineChartAreaVm = AddDeviceDocComponent(CreateBinaryLineOverTimeChartAreaViewModel(chartDefinition));
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // If the chart was never created, the SSC 2 signal is not fetched and no graph is set.
        if (_sscBinaryLineChartAreaVm != null)
        {
            var ssc2StateSignal = DeviceModel.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState.Ssc2StateSignal>();

            var dataSource = new BinaryOverTimeSignalDataSource(ssc2StateSignal, false);

            _sscBinaryLineChartAreaVm.SetGraph("SSC 2 State over Time", dataSource, SignalColors.AlertColor);
        }

        // Called after the SSC 2 graph is set, and also when it was skipped, so the base class
        // graphs are added either way.
        base.AddValueOverTimeGraphsToCharts();
    }

    protected override void AddChartSlidersToCharts()
    {
        // Fetches the SSC 2 counterparts of the SSC 1 parameters, in the same order, for
        // AddSliders.
        var switchModeParam = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
        var polarityParam = DeviceModel.GetParameter<Ssc2PolarityParameter>();
        var setPoint1Param = DeviceModel.GetParameter<Ssc2SetPoint1FloatParameter>();
        var setPoint2Param = DeviceModel.GetParameter<Ssc2SetPoint2FloatParameter>();

        AddSliders(switchModeParam, polarityParam, setPoint1Param, setPoint2Param);
    }
}
