/*
 * Specialises the shared SSC doc view model for SSC 1. It sets the doc title, picks which tabbed
 * doc it belongs to, builds a binary state-over-time chart, plots the Ssc1StateSignal on it, and
 * adds sliders bound to the SSC 1 switch mode, polarity and two set point parameters.
 * InitializeSscBinaryChart has to run before AddValueOverTimeGraphsToCharts, because the graph is
 * attached only once the shared chart field has been set.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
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

public abstract class Ssc1DocViewModelBase : SscDocViewModelBase
{
    protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
        DisplayName = DocTitles.Ssc1;
    }

    /// <summary>
    /// Returns 0 here, while the SSC 2 counterpart returns 1, so the two docs get distinct sort
    /// positions.
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // Outside monitoring mode the doc belongs only to the parametrization tabbed doc. In
        // monitoring mode it belongs only to the monitoring one, so the same item can match in one
        // mode and not the other.
        if (!IsMonitoring)
            return item is SscParametrizationTabbedDocViewModel;

        return item is SscMonitoringTabbedDocViewModel;
    }

    protected override void InitializeSscBinaryChart()
    {
        var chartDefinition = new ChartDefinition
        {
            ChartTitle = "SSC 1 State over Time",
            ChartIdentifier = ChartKeys.Ssc1Binary
        };

        // Stores the created chart area in the field shared with the base class, and that field is
        // what the graph setup later checks for null.
        _sscBinaryLineChartAreaVm = AddDeviceDocComponent(CreateBinaryLineOverTimeChartAreaViewModel(chartDefinition));
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // Skips the SSC 1 graph when no binary chart was created, for example when
        // InitializeSscBinaryChart has not run yet.
        if (_sscBinaryLineChartAreaVm != null)
        {
            var ssc1StateSignal = DeviceModel.GetSignal<Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState.Ssc1StateSignal>();

            var dataSource = new BinaryOverTimeSignalDataSource(ssc1StateSignal, false);

            _sscBinaryLineChartAreaVm.SetGraph("SSC 1 State over Time", dataSource, SignalColors.AlertColor);
        }

        // Runs whether or not the binary chart exists, so the base class still adds its own
        // graphs.
        base.AddValueOverTimeGraphsToCharts();
    }

    protected override void AddChartSlidersToCharts()
    {
        // Each parameter is the SSC 1 type of the same four kinds the SSC 2 counterpart fetches,
        // so AddSliders receives them in the same order for both channels.
        var switchModeParam = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
        var polarityParam = DeviceModel.GetParameter<Ssc1PolarityParameter>();
        var setPoint1Param = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>();
        var setPoint2Param = DeviceModel.GetParameter<Ssc1SetPoint2FloatParameter>();

        AddSliders(switchModeParam, polarityParam, setPoint1Param, setPoint2Param);
    }
}
