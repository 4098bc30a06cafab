/*
 * Base for switch-state documents that chart a device state over time, next to the position or
 * speed value that feeds it, depending on what the source selection parameter selects.
 * InitializeDeviceDocComponents reads the source parameter, creates the charts for the active
 * source and binds their time functions together. The overridden hooks for value graphs, state
 * graphs and sliders branch on the same source checks. A change of the source parameter is
 * marshalled to the UI thread and, while the document is active, triggers a full dispose and
 * rebuild of the charts. Derived classes supply the state signal, the source parameter and the
 * short display name.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases
{
    public abstract class SscDocViewModelBase : ChartDocViewModelBase, IHaveSubTitle
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Selects the chart settings for the binary state chart; it is never assigned in this
        /// class and is read when AddBinarySignalChart creates that chart.
        /// </summary>
        protected Enum _binaryChartKey;

        /// <summary>
        /// Stays null until InitializeDeviceDocComponents runs; ActivateContent and
        /// DisposeDeviceDocComponents check for that.
        /// </summary>
        private IHogSscStateParameter _sourceParameter;

        /// <summary>
        /// Assigned only by InitializeBinaryChart; AddValueOverTimeGraphsToCharts reaches it with
        /// null-conditional access because not every source path creates this chart.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _sscChart;

        protected SscDocViewModelBase(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            IChartConfigurationManager chartConfigManager) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator, chartConfigManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override int SortingIndex => 1;

        public abstract string ShortDisplayName { get; }

        /// <summary>
        /// Returns null before the source parameter has been read. The subtitle is re-raised
        /// whenever the source changes and on each activation.
        /// </summary>
        public string SubTitle => ((IHaveDeviceStates)_sourceParameter)?.ActualStateTitle;

        public override void Dispose()
        {
            // The source parameter is only set once initialization has run; before that it is null,
            // which UnsubscribeValueChanged passes over.
            _sourceParameter.UnsubscribeValueChanged(SourceParameterOnValueChanged);
            base.Dispose();
        }

        protected override void ActivateContent()
        {
            // Each activation rebuilds the charts from the current source selection. The handler
            // is removed before it is added, so repeated activations through this path keep a
            // single subscription.
            if (_sourceParameter != null)
            {
                NotifyOfPropertyChange(nameof(SubTitle));
                ReInitCharts();
                _sourceParameter.UnsubscribeValueChanged(SourceParameterOnValueChanged);
                _sourceParameter.SubscribeValueChanged(SourceParameterOnValueChanged);
            }

            base.ActivateContent();
        }

        protected override void InitializeDeviceDocComponents()
        {
            _sourceParameter = GetSourceSelectionParameter();
            // This += is paired with the -= in DisposeDeviceDocComponents, so every rebuild
            // through ReInitCharts removes the handler and adds it again.
            _sourceParameter.ValueChanged += SourceParameterOnValueChanged;

            // Chart selection works as follows. An unconfigured source gives no charts. A position
            // source gives the state chart plus a position chart. Events or test mode give only
            // the state chart. Any other source gives the state chart plus a speed chart, but only
            // when an actual device state exists.
            if (_sourceParameter.IsNotConfigured())
            {
                return;
            }
            else if (((ISscXSourceSelectionParameter)_sourceParameter).IsPositionActive())
            {
                InitializeBinaryChart();
                AddPositionValueOverTimeChart($"Position Value over Time as Input of {ShortDisplayName} State");
            }
            else if (_sourceParameter.IsEventsActive() || _sourceParameter.IsTestModeActive())
            {
                InitializeBinaryChart();
            }
            else
            {
                if (((IHaveDeviceStates)_sourceParameter).ActualDeviceState != null)
                {
                    InitializeBinaryChart();

                    var defaultMin = -100f;
                    var defaultMax = 100f;

                    // The speed chart's default range is -100 to 100, narrowed to -10 to 10 when
                    // the speed source is active.
                    if (((ISscXSourceSelectionParameter)_sourceParameter).IsSpeedActive())
                    {
                        defaultMin = -10;
                        defaultMax = 10;
                    }

                    AddSpeedValueOverTimeChart($"Speed Value over Time as Input of {ShortDisplayName} State", defaultMin, defaultMax);
                }
            }

            // The state chart's time functions are bound to the position chart and to the speed
            // chart; a chart that was not created is passed as null.
            BindFunctionsOfTime(_sscChart as IHaveTimeControls, _positionValueChart as IHaveTimeControls);
            BindFunctionsOfTime(_sscChart as IHaveTimeControls, _speedValueChart as IHaveTimeControls);
        }

        protected override void AddStateOverTimeGraphsToCharts()
        {
            // The stability overlay is added only for the speed source. It maps signal value 0 to
            // "Not Active" in the OK color and 1 to "Active" in the alert color.
            if (_speedValueChart == null || !((ISscXSourceSelectionParameter)_sourceParameter).IsSpeedActive())
            {
                return;
            }

            var states = new List<StateOverTimeGraphState>
                {
                    new StateOverTimeGraphState("Not Active", SignalColors.OkColor, 0),
                    new StateOverTimeGraphState("Active", SignalColors.AlertColor, 1)
                };

            var sscStateDatasource = new BinaryOverTimeSignalDataSource(GetSscStateSignal(), false);

            _speedValueChart.AddStateGraph(
                "Stability",
                sscStateDatasource,
                states);
        }

        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();

            if (_sourceParameter != null)
            {
                _sourceParameter.ValueChanged -= SourceParameterOnValueChanged;
            }
        }

        protected override void AddChartSlidersToCharts()
        {
            // A speed source gets the fixed, read-only band from CreateStandstillSliders. Any
            // other source shown on the speed chart gets set-point sliders bound to device
            // parameters.
            if (!IsSpeedValueChartActive)
            {
                return;
            }

            if (((ISscXSourceSelectionParameter)_sourceParameter).IsSpeedActive())
            {
                CreateStandstillSliders(_speedValueChart);
            }
            else
            {
                CreateValueChartSliders(_speedValueChart);
            }
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // The state graph goes onto the binary chart when one exists. After that, at most one
            // value data source is created, and the position chart takes precedence over the speed
            // chart.
            if (_sourceParameter.IsNotConfigured())
            {
                return;
            }

            var binarySscStateDatasource = new BinaryOverTimeSignalDataSource(GetSscStateSignal(), false);
            _sscChart?.SetGraph(ShortDisplayName, binarySscStateDatasource, SignalColors.AlertColor);

            if (IsPositionValueChartActive)
            {
                CreatePositionValueDataSource();
            }
            else if (IsSpeedValueChartActive)
            {
                CreateSpeedValueDataSource();
            }
        }

        protected abstract IStateSignal GetSscStateSignal();

        protected abstract IHogSscStateParameter GetSourceSelectionParameter();

        /// <summary>
        /// Switch counters 1 and 2 each select their own lower limit, and any other selection falls
        /// back to the speed 3 limit. GetSp2Parameter and GetPolarityParameter use the same mapping
        /// for the upper limit and the polarity.
        /// </summary>
        protected ISscSetPointParameter GetSp1Parameter()
        {
            var sscParam = GetSourceSelectionParameter();

            if (((ISscXSourceSelectionParameter)sscParam).IsSsc1SwitchCounterActive())
            {
                return DeviceModel.GetParameter<Speed1LowerLimitParameter>();
            }
            else if (((ISscXSourceSelectionParameter)sscParam).IsSsc2SwitchCounterActive())
            {
                return DeviceModel.GetParameter<Speed2LowerLimitParameter>();
            }
            else
            {
                return DeviceModel.GetParameter<Speed3LowerLimitParameter>();
            }
        }

        protected ISscSetPointParameter GetSp2Parameter()
        {
            var sscParam = GetSourceSelectionParameter();

            if (((ISscXSourceSelectionParameter)sscParam).IsSsc1SwitchCounterActive())
            {
                return DeviceModel.GetParameter<Speed1UpperLimitParameter>();
            }
            else if (((ISscXSourceSelectionParameter)sscParam).IsSsc2SwitchCounterActive())
            {
                return DeviceModel.GetParameter<Speed2UpperLimitParameter>();
            }
            else
            {
                return DeviceModel.GetParameter<Speed3UpperLimitParameter>();
            }
        }

        protected ILongParameter GetPolarityParameter()
        {
            var sscParam = GetSourceSelectionParameter();

            if (((ISscXSourceSelectionParameter)sscParam).IsSsc1SwitchCounterActive())
            {
                return DeviceModel.GetParameter<Speed1PolarityParameter>();
            }
            else if (((ISscXSourceSelectionParameter)sscParam).IsSsc2SwitchCounterActive())
            {
                return DeviceModel.GetParameter<Speed2PolarityParameter>();
            }
            else
            {
                return DeviceModel.GetParameter<Speed3PolarityParameter>();
            }
        }

        private void InitializeBinaryChart()
        {
            _sscChart = AddBinarySignalChart($"{ShortDisplayName} State over Time");
        }

        /// <summary>
        /// Disposing first removes the old components and the ValueChanged subscription;
        /// initialization then recreates them for the current source, and SyncRange realigns the X
        /// range of the value charts.
        /// </summary>
        private void ReInitCharts()
        {
            DisposeDeviceDocComponents();
            InitializeAndComposeDeviceDocComponents();

            SyncRange();
        }

        private void CreateValueChartSliders(ILineOverTimeChartAreaViewModel lineOverTimeChartAreaViewModel)
        {
            var sp1Param = GetSp1Parameter();
            var sp2Param = GetSp2Parameter();

            // The lower slider is bound to SP1 and the upper slider to SP2, each limited by the
            // other. The sliders are read-only in a monitoring document, and the polarity
            // parameter switches between inner and outer band display for its negative and
            // positive states.
            var lowerThreshold = new ChartRangeSliderConfig()
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = sp1Param.Title,
                TitleUpperSlider = sp2Param.Title,
                ParameterLowerSlider = sp1Param,
                ParameterUpperSlider = sp2Param,
                IsLimitationByOtherSliderEnabled = true,
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundInsideFilled = true,
            };

            lineOverTimeChartAreaViewModel
                .AddRangeSlider(lowerThreshold)
                .BindInnerOuterBandVisibilityToParameter(GetPolarityParameter(), PolarityParameterBase.States.IsNegative, PolarityParameterBase.States.IsPositive);
        }

        private void CreateStandstillSliders(ILineOverTimeChartAreaViewModel lineOverTimeChartAreaViewModel)
        {
            // These UI-only parameters hold the fixed values -2 and 2, which are not tied to the
            // device, so this band is always read-only.
            var sp1Param = new LongUiParameter() { ScaledValue = -2 };
            var sp2Param = new LongUiParameter() { ScaledValue = 2 };

            var lowerThreshold = new ChartRangeSliderConfig()
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = "Lower threshold",
                TitleUpperSlider = "Upper threshold",
                ParameterLowerSlider = sp1Param,
                ParameterUpperSlider = sp2Param,
                IsReadOnly = true,
                IsBackgroundInsideFilled = true,
            };

            lineOverTimeChartAreaViewModel
                .AddRangeSlider(lowerThreshold);
        }

        private void SourceParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Caliburn.Micro's Execute.OnUIThread moves the handling onto the UI thread, because
            // it rebuilds chart view models and raises property change.
            Execute.OnUIThread(HandleSourceParameterChanged);
        }

        private void HandleSourceParameterChanged()
        {
            NotifyOfPropertyChange(nameof(SubTitle));

            // An inactive document only refreshes its subtitle; ActivateContent rebuilds its
            // charts later.
            if (!IsActive)
            {
                return;
            }
            ReInitCharts();
            // The base activation is called directly, which skips this class's ActivateContent so
            // the rebuild and the resubscription are not repeated.
            base.ActivateContent();
        }

        private void SyncRange()
        {
            if (_speedValueChart != null)
            {
                UpdateChartXMaxRange(_speedValueChart as LineOverTimeChartAreaViewModel);
            }

            if (_positionValueChart != null)
            {
                UpdateChartXMaxRange(_positionValueChart as LineOverTimeChartAreaViewModel);
            }
        }

        private IBinaryLineOverTimeChartAreaViewModel AddBinarySignalChart(string title)
        {
            // The title carries the switch-over-time help tip. The chart is created with the
            // settings looked up by _binaryChartKey and is registered through
            // AddDeviceDocComponent.
            var t = new Visuals.ChartArea.Components.ChartTitle(title);
            _helpTipServiceAllocator.Assign(t, HelpIds.SwitchOverTimeChart);

            return AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(t,
                CreateChartSettingSelector(_binaryChartKey)));
        }
    }
}
