/*
 * Adapts the shared switching-signal-channel document to channel 2 by setting its title and sort
 * position, choosing its parent tabbed document and feeding channel-2 types into the base class's
 * chart hooks. InitializeSscBinaryChart stores its chart area in the inherited
 * _sscBinaryLineChartAreaVm field, and AddValueOverTimeGraphsToCharts reads that field to attach
 * the channel-2 state signal. If the field is null, only the base graphs are added.
 * AddChartSlidersToCharts hands the channel-2 switch mode, polarity and two set-point parameters
 * to the base slider logic.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Bases.SwitchingSignalChannels
{
    public abstract class Ssc2DocViewModelBase : SscDocViewModelBase
    {
        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
            DisplayName = DocTitles.Ssc2;
        }

        /// <summary>
        /// Channel 1 returns 0, so the two channel documents get distinct, adjacent sort positions.
        /// </summary>
        public override int SortingIndex => 1;

        /// <summary>
        /// The same class serves both monitoring and parametrization; IsMonitoringDoc picks the
        /// matching parent, and any other item yields false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc 
                ? item is SscsMonitoringTabbedDocViewModel 
                : item is SscsParametrizationTabbedDocViewModel;
        }

        protected override void InitializeSscBinaryChart()
        {
            var chartDefinition = new ChartDefinition
            {
                ChartTitle = "SSC 2 State over Time",
                ChartIdentifier = ChartKeys.Ssc2Binary
            };
            var buildableChartAreaViewModel = CreateBinaryLineOverTimeChartAreaViewModel(chartDefinition);
            // Keeping the result in the inherited field lets AddValueOverTimeGraphsToCharts attach
            // the state graph later.
            _sscBinaryLineChartAreaVm = AddDeviceDocComponent<IBinaryLineOverTimeChartAreaViewModel>(buildableChartAreaViewModel);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // Skips the graph when no binary chart area was stored, instead of dereferencing null.
            if (_sscBinaryLineChartAreaVm != null)
            {
                var signal = DeviceModel.GetSignal<Ssc2StateSignal>();
                var dataSource = new BinaryOverTimeSignalDataSource(signal, false);
                _sscBinaryLineChartAreaVm.SetGraph("SSC 2 State over Time", dataSource, SignalColors.AlertColor);
            }
            // The base graphs are added whether or not the binary chart exists.
            base.AddValueOverTimeGraphsToCharts();
        }

        protected override void AddChartSlidersToCharts()
        {
            var switchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
            var polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();
            var setPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1FloatParameter>();
            var setPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2FloatParameter>();
            // All four channel-2 parameters go to the base AddSliders in one call.
            AddSliders(switchModeParameter, polarityParameter, setPoint1Parameter, setPoint2Parameter);
        }
    }
}
