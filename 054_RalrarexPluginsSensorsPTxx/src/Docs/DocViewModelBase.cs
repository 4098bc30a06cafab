/*
 * Builds the temperature chart for the PTxx device documents: a line graph of the measurement
 * signal, optional output and alarm state graphs, a set-point range slider and, for flex devices,
 * two read-only hysteresis sliders. InitializeCharts creates the chart, and the graph and slider
 * methods all add to _measurementValueChart, so they depend on it having run first. Each event
 * subscription made here is paired with an undo action in _componentDisposalActions, which
 * DisposeDeviceDocComponents replays. Derived documents choose through IsDocumentReadOnly whether
 * the set-point sliders can be edited.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PTxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.PTxx.Docs
{
    public abstract class DocViewModelBase : DeviceDocBaseViewModel<PTxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Undo steps (unsubscribing and nulling fields) recorded while components are built. They
        /// are replayed and emptied on disposal, so a rebuilt document keeps no handlers from the
        /// previous build.
        /// </summary>
        private readonly ICollection<Action> _componentDisposalActions = new List<Action>();

        /// <summary>
        /// Kept so the disposal action unsubscribes from the same instance that was subscribed to.
        /// </summary>
        private IDisplayControlValueParameter _displayControlParameter;

        /// <summary>
        /// These compute the lower and upper hysteresis slider positions. They stay null unless
        /// hysteresis sliders were added, which makes UpdateHysteresis a no-op.
        /// </summary>
        private NumericCustomizableValueHandler<double> _hysteresisMaxValueHandler;
        private NumericCustomizableValueHandler<double> _hysteresisMinValueHandler;

        private ILineOverTimeChartAreaViewModel _measurementValueChart;

        /// <summary>
        /// Celsius is only the starting unit for the axis config. UpdateDisplayControlParameter
        /// replaces it with the device's display setting right after the chart is created.
        /// </summary>
        private Unit _currentUnit = Unit.Celsius;

        protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager) => _chartAreaFactory = chartAreaFactory;

        /// <summary>
        /// True only for flex device models, which are the only ones that get hysteresis sliders.
        /// </summary>
        public bool IsFlex => DeviceModel is PTxxFlexDeviceModelBase;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;

        /// <summary>
        /// The chart must exist before any graph or slider is added, because those methods
        /// dereference _measurementValueChart without a null check.
        /// </summary>
        protected override void InitializeDeviceDocComponents() => InitializeCharts();

        protected override void AddValueOverTimeGraphsToCharts()
        {
            var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<MeasurementValueSignal>());

            _measurementValueChart.AddGraph("Temperature", dataSource, SignalColors.OverTimeValueColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            // Devices without set point 1 get no sliders at all. When set point 1 exists, set
            // point 2 and the logic switch parameter are fetched unchecked, so the model is
            // expected to have them as well.
            if (!DeviceModel.HasParameter<ISsc1SetPoint1FloatParameter>())
            {
                return;
            }

            var setPoint1Parameter = DeviceModel.GetParameter<ISsc1SetPoint1FloatParameter>();
            var setPoint2Parameter = DeviceModel.GetParameter<ISsc1SetPoint2FloatParameter>();

            // Set point 1 drives the lower slider and set point 2 the upper one, with limitation
            // by the other slider turned off. Set point 1 can therefore sit above set point 2, and
            // GetHysteresisValues copes with that by taking the min and max.
            var rangeSliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = "Set point 1",
                TitleUpperSlider = "Set point 2",
                ParameterUpperSlider = setPoint2Parameter,
                ParameterLowerSlider = setPoint1Parameter,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsDocumentReadOnly()
            };

            // The inner and outer band visibility follows the logic switch parameter, keyed on its
            // Window and Hysteresis states.
            _measurementValueChart.AddRangeSlider(rangeSliderConfig)
                .BindInnerOuterBandVisibilityToParameter(
                    DeviceModel.GetParameter<ISsc1ConfigLogicSwitchParameter>(),
                    Ssc1ConfigLogicSwitchParameter.States.Window,
                    Ssc1ConfigLogicSwitchParameter.States.Hysteresis);

            if (IsFlex)
            {
                AddHysteresisSliders(setPoint1Parameter, setPoint2Parameter);
            }
        }

        protected override void AddStateOverTimeGraphsToCharts()
        {
            // Each state graph is added only if the model exposes its signal. Signal values 0 and
            // 1 map to the two listed states.
            if (DeviceModel.HasSignal<Output1Signal>())
            {
                IList<StateOverTimeGraphState> states = new List<StateOverTimeGraphState>
                {
                    new StateOverTimeGraphState("Inactive", SignalColors.InActiveColor, 0),
                    new StateOverTimeGraphState("Active", SignalColors.ActiveColor, 1),
                };
                IOverTimeDataSource stateSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Output1Signal>());
                _measurementValueChart.AddStateGraph("Output", stateSource, states);
            }

            if (DeviceModel.HasSignal<AlarmStateSignal>())
            {
                IList<StateOverTimeGraphState> states = new List<StateOverTimeGraphState>
                {
                    new StateOverTimeGraphState("Off", SignalColors.InActiveColor, 0),
                    new StateOverTimeGraphState("On", SignalColors.AlertColor, 1)
                };
                IOverTimeDataSource stateSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<AlarmStateSignal>());
                _measurementValueChart.AddStateGraph("Alarm", stateSource, states);
            }
        }

        protected override void DisposeDeviceDocComponents()
        {
            // Runs every recorded undo step, then clears the list so a later disposal does not
            // repeat them. Only after that does the base class dispose its own components.
            _componentDisposalActions.ForEach(x => x());
            _componentDisposalActions.Clear();

            base.DisposeDeviceDocComponents();
        }

        protected abstract bool IsDocumentReadOnly();

        private void AddHysteresisSliders(ISsc1SetPoint1FloatParameter setPoint1Parameter, ISsc1SetPoint2FloatParameter setPoint2Parameter)
        {
            var hysteresisParameter = DeviceModel.GetParameter<ISsc1HysteresisWidthFloatParameter>();

            // The lambdas ignore their argument and recompute from the live parameter values each
            // time they run.
            _hysteresisMinValueHandler = new NumericCustomizableValueHandler<double>(
                _ => GetHysteresisValues(setPoint1Parameter, setPoint2Parameter, hysteresisParameter).Item1);

            _hysteresisMaxValueHandler = new NumericCustomizableValueHandler<double>(
                _ => GetHysteresisValues(setPoint1Parameter, setPoint2Parameter, hysteresisParameter).Item2);

            // Both sliders share the width parameter and are marked read-only. They show the
            // set-point span widened by the hysteresis width and are not set directly.
            var hysteresisMinSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left,
                TitleVerticalLocation = ChartSliderVerticalTitleLocation.Bottom,
                Title = "Hysteresis min.",
                Color = System.Windows.Media.Colors.DarkCyan,
                Parameter = hysteresisParameter,
                IsReadOnly = true
            };

            var hysteresisMaxSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left,
                TitleVerticalLocation = ChartSliderVerticalTitleLocation.Top,
                Title = "Hysteresis max.",
                Color = System.Windows.Media.Colors.DarkCyan,
                Parameter = hysteresisParameter,
                IsReadOnly = true
            };

            _measurementValueChart.AddSlider(hysteresisMinSlider, _hysteresisMinValueHandler);
            _measurementValueChart.AddSlider(hysteresisMaxSlider, _hysteresisMaxValueHandler);

            // A change to the width or to either set point moves both bounds, so all three
            // parameters are watched.
            hysteresisParameter.ValueChanged += HysteresisSlidersParameter_ValueChanged;
            setPoint1Parameter.ValueChanged += HysteresisSlidersParameter_ValueChanged;
            setPoint2Parameter.ValueChanged += HysteresisSlidersParameter_ValueChanged;

            // Track components that shall get disposed when re-initializing the device edit doc.
            _componentDisposalActions.Add(() => hysteresisParameter.UnsubscribeValueChanged(HysteresisSlidersParameter_ValueChanged));
            _componentDisposalActions.Add(() => setPoint1Parameter.UnsubscribeValueChanged(HysteresisSlidersParameter_ValueChanged));
            _componentDisposalActions.Add(() => setPoint2Parameter.UnsubscribeValueChanged(HysteresisSlidersParameter_ValueChanged));
            // Nulling the handlers turns UpdateHysteresis into a no-op after disposal.
            _componentDisposalActions.Add(() => _hysteresisMinValueHandler = null);
            _componentDisposalActions.Add(() => _hysteresisMaxValueHandler = null);

            // Sets the initial positions, since no ValueChanged event has fired yet.
            UpdateHysteresis();
        }

        private void InitializeCharts()
        {
            var valueAxisConfig = new ChartAxisConfig(
                "Temperature",
                _currentUnit,
                DeviceModel.GetMeasurementRangeMin(),
                DeviceModel.GetMeasurementRangeMax());

            var chartTitle = new ChartTitle("Measurement Value over Time");
            _measurementValueChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, valueAxisConfig, CreateChartSettingSelector(ChartKeys.Temperature)));

            // Fetched by concrete type. The unit it reports is applied at once by
            // UpdateDisplayControlParameter and again on each change.
            _displayControlParameter = DeviceModel.GetParameter<DisplayControlValueParameter>();
            _displayControlParameter.ValueChanged += DisplayControlParameterOnValueChanged;

            _componentDisposalActions.Add(() =>
            {
                _displayControlParameter?.UnsubscribeValueChanged(DisplayControlParameterOnValueChanged);
                _displayControlParameter = null;
            });

            UpdateDisplayControlParameter();
        }

        private void DisplayControlParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateDisplayControlParameter();

        private void UpdateDisplayControlParameter()
        {
            // Maps the flag of the state the device actually holds to a unit and relabels the y
            // axis with it.
            _currentUnit = PTxxDeviceModelBase.DisplayStateToUnit(_displayControlParameter.ActualDeviceState.Flag);
            _measurementValueChart.AxisYUnit = _currentUnit;
        }

        private void HysteresisSlidersParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) => UpdateHysteresis();

        private void UpdateHysteresis()
        {
            // The 0 passed here is discarded by the lambdas the handlers were built with; they
            // recompute from the current parameters.
            _hysteresisMinValueHandler?.SetValue(0);
            _hysteresisMaxValueHandler?.SetValue(0);
        }

        /// <summary>
        /// Returns (smaller set point minus width, larger set point plus width). Example: set
        /// points 30 and 20 with width 2 give (18, 32), and swapping the set points gives the same
        /// result.
        /// </summary>
        private (double, double) GetHysteresisValues(
            ISsc1SetPoint1FloatParameter setPoint1Parameter,
            ISsc1SetPoint2FloatParameter setPoint2Parameter,
            ISsc1HysteresisWidthFloatParameter hysteresisParameter)
        {
            var minSetPoint = Math.Min(setPoint1Parameter.ScaledValue, setPoint2Parameter.ScaledValue);
            var maxSetPoint = Math.Max(setPoint1Parameter.ScaledValue, setPoint2Parameter.ScaledValue);

            return (minSetPoint - hysteresisParameter.ScaledValue, maxSetPoint + hysteresisParameter.ScaledValue);
        }
    }
}
