/*
 * Builds an EAM device document with up to three components: an encoder gauge, a
 * position-over-time chart and a speed-over-time chart. Each is created only when the device model
 * has the matching signal types. A position selector and a speed selector choose which signal each
 * chart plots. Their SelectedSignalChanged events dispose the old chart and rebuild or retarget
 * it. Handlers are attached on activation and detached on deactivation and disposal. Charts are
 * removed from DeviceDocComponents on the UI thread through Caliburn.Micro.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.EAMxxx.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs
{
    /// <summary>
    /// Provides the doc view model base class for EAM devices.
    /// </summary>
    public abstract class DocViewModelBase : DeviceDocBaseViewModel<IEAMxxxDeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// The position signal currently plotted. It stays null when the position selection carries
        /// no signal, and then no position chart exists.
        /// </summary>
        private INumericSignal _activePositionValueSignal;
        private ILineOverTimeChartAreaViewModel _positionValueChart;
        private PositionValueSignalSelector _positionValueSignalSelector;
        /// <summary>
        /// The last speed selection seen while active. It is only replaced when the selector's
        /// current selection is active, so it can hold an older selection after the chart is
        /// removed.
        /// </summary>
        private ISignalSelection<INumericSignal> _selectedSpeedSignal;
        private ISignalSelector<INumericSignal> _speedSignalSelector;
        private ILineOverTimeChartAreaViewModel _speedValueChart;

        /// <summary>
        /// Initializes a new instance of the <see cref="DocViewModelBase"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        /// <param name="chartAreaFactory">The chart area factory for creating chart area view models.</param>
        protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// This and the steps check together decide whether a speed selector and chart are set up
        /// at all.
        /// </summary>
        private bool DeviceSupportsRpmSpeedSignal =>
            DeviceModel.HasSignal<IRpmSpeedValueSignal>();
        private bool DeviceSupportsStepsSpeedSignal =>
            DeviceModel.HasSignal<ISpeedValueSignal>();

        /// <summary>
        /// Position counts as supported when either the plain or the channel position signal type
        /// is present.
        /// </summary>
        private bool DeviceSupportsPositionSignal =>
            DeviceModel.HasSignal<IPositionValueSignal>() ||
            DeviceModel.HasSignal<IPositionValueChannelSignal>();

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item) =>
            item is DevicePage;

        /// <inheritdoc />
        public override void Dispose()
        {
            // Each selector drops this object's handler before it is disposed, and only then does
            // base disposal run.
            DisposeSpeedSignalSelector();
            DisposePositionSignalSelector();

            base.Dispose();
        }

        /// <inheritdoc />
        protected override void ActivateContent()
        {
            base.ActivateContent();

            // Re-attaches the handlers that DeactivateContent removed, so selection changes update
            // the charts again while the content is active.
            _speedSignalSelector?.Do(x => x.SelectedSignalChanged += SpeedSignalSelector_SelectedSignalChanged);
            _positionValueSignalSelector?.Do(x => x.SelectedSignalChanged += PositionValueSignalSelector_SelectedSignalChanged);

            // Re-evaluates the speed chart on activation so it matches whatever the selector
            // currently reports.
            UpdateSpeedChartActiveState();
        }

        /// <inheritdoc />
        protected override void DeactivateContent()
        {
            _speedSignalSelector?.Do(x => x.SelectedSignalChanged -= SpeedSignalSelector_SelectedSignalChanged);
            _positionValueSignalSelector?.Do(x => x.SelectedSignalChanged -= PositionValueSignalSelector_SelectedSignalChanged);

            base.DeactivateContent();
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
            // The gauge appears if the device has any one of the three signal kinds, even when no
            // chart will be shown.
            if ((DeviceSupportsPositionSignal) || (DeviceSupportsStepsSpeedSignal) || (DeviceSupportsRpmSpeedSignal))
            {
                InitializeEncoderGaugeVm();
            }

            if (DeviceSupportsPositionSignal)
            {
                InitializePositionSignalSelector();

                // The selection may carry no signal. In that case no position chart is built until
                // the selector raises a change.
                _activePositionValueSignal = _positionValueSignalSelector.SelectedSignal.Signal;
                if (_activePositionValueSignal != null)
                {
                    InitializePositionValueChart();
                }
            }

            if ((DeviceSupportsStepsSpeedSignal) || (DeviceSupportsRpmSpeedSignal))
            {
                InitializeSpeedSignalSelector();
                // Builds the speed chart right away only if the current speed selection is active.
                // Otherwise no speed chart is shown.
                UpdateSpeedChartActiveState();
            }
        }

        /// <inheritdoc />
        protected override void AddValueOverTimeGraphsToCharts()
        {
            // The position chart exists whenever this field is non-null, because both are set
            // together here and in the position selection handler.
            if (_activePositionValueSignal != null)
            {
                AddGraphToPositionValueChart();
            }

            if ((DeviceSupportsStepsSpeedSignal) || (DeviceSupportsRpmSpeedSignal))
            {
                // Rebuilds the speed graph through the same path as selection changes, so the
                // title, unit and graph come from the current selection.
                UpdateSpeedChartActiveState();
            }
        }

        /// <inheritdoc />
        protected override void DisposeDeviceDocComponents()
        {
            DisposeSpeedSignalSelector();
            DisposePositionSignalSelector();

            // Dropping the references makes the next initialization or selection change create
            // fresh charts instead of reusing these.
            _speedValueChart = null;
            _positionValueChart = null;

            base.DisposeDeviceDocComponents();
        }

        /// <summary>
        /// The existing position chart is disposed and removed before anything else. A new chart
        /// and graph are built only if the new selection carries a signal, so a selection with no
        /// signal leaves no position chart.
        /// </summary>
        private void PositionValueSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            if (_positionValueChart != null)
            {
                _positionValueChart.Dispose();
                // Removal from DeviceDocComponents is marshalled to the UI thread.
                Caliburn.Micro.Execute.OnUIThread(() => DeviceDocComponents.Remove(_positionValueChart));

                _positionValueChart = null;
            }

            _activePositionValueSignal = _positionValueSignalSelector.SelectedSignal.Signal;
            if (_activePositionValueSignal != null)
            {
                InitializePositionValueChart();
                AddGraphToPositionValueChart();
            }
        }

        /// <summary>
        /// Unsubscribing before disposal keeps the disposed selector from holding this object's
        /// handler.
        /// </summary>
        private void DisposeSpeedSignalSelector()
        {
            _speedSignalSelector?.Do(x => x.SelectedSignalChanged -= SpeedSignalSelector_SelectedSignalChanged);
            _speedSignalSelector?.Dispose();
        }

        private void DisposePositionSignalSelector()
        {
            _positionValueSignalSelector?.Do(x => x.SelectedSignalChanged -= PositionValueSignalSelector_SelectedSignalChanged);
            _positionValueSignalSelector?.Dispose();
        }

        private void InitializeEncoderGaugeVm()
        {
            AddDeviceDocComponent(new EncoderGaugeViewModel(DeviceModel));
        }

        /// <summary>
        /// EAMxxxDeviceModel500 gets single-turn wording for the title and axis. Every other model
        /// gets absolute-position wording.
        /// </summary>
        private void InitializePositionValueChart()
        {
            // Add Position over Time chart.
            var yText = DeviceModel is EAMxxxDeviceModel500 ? "Single turn position" : "Absolute position";
            var chartTitle = DeviceModel is EAMxxxDeviceModel500 ? "Single Turn Position over Time" : "Absolute Position over Time";

            var chartTitleViewModel = new ChartTitle(chartTitle);
            // The axis starts at 0 to 1000000, but auto-scaling is on, so the plotted values drive
            // the visible range.
            var chartAxisYConfig = new ChartAxisConfig(yText, Unit.None, 0, 1000000) { IsAutoScaled = true };

            _positionValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitleViewModel, chartAxisYConfig));
            // The Y axis uses a manual equidistant tick configuration built with 6.
            _positionValueChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(6);
        }

        private void AddGraphToPositionValueChart()
        {
            var positionValueSignalDataSource = new NumericSignalOverTimeDataSource(_activePositionValueSignal);
            // The legend reads "Absolute Position" for every model, including the single-turn
            // variant.
            _positionValueChart.AddGraph("Absolute Position", positionValueSignalDataSource, SignalColors.OverTimeValueColor);
        }

        private void InitializeSpeedValueChart()
        {
            // The range starts at -32768 to 32767 and is auto-scaled. The empty title is replaced
            // from selection metadata in UpdateSpeedChartActiveState.
            var chartAxisYConfig = new ChartAxisConfig("Speed", Unit.None, short.MinValue, short.MaxValue) { IsAutoScaled = true };
            var chartTitleViewModel = new ChartTitle(string.Empty);

            _speedValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitleViewModel, chartAxisYConfig));
        }

        /// <summary>
        /// Either removes the speed chart or makes it match the active selection. With no selector,
        /// or an inactive selection, any existing chart is disposed and removed and the method
        /// returns. Otherwise the chart is created if missing, its graphs are cleared, and the
        /// title and unit are taken from metadata. For example, on a device with only the steps
        /// signal, an active selection gives the title "Speed (Steps/s) over Time" and the unit
        /// StepsPerSec. The graph is then added.
        /// </summary>
        private void UpdateSpeedChartActiveState()
        {
            if (_speedSignalSelector != null && _speedSignalSelector.SelectedSignal.SignalIsActive)
            {
                _selectedSpeedSignal = _speedSignalSelector.SelectedSignal;
            }
            else
            {
                if (_speedValueChart != null)
                {
                    _speedValueChart.Dispose();
                    Caliburn.Micro.Execute.OnUIThread(() => DeviceDocComponents.Remove(_speedValueChart));

                    _speedValueChart = null;
                }

                return;
            }

            if (_speedValueChart == null)
            {
                InitializeSpeedValueChart();
            }

            // Clearing first stops repeated calls, one per selection change or activation, from
            // stacking duplicate graphs.
            _speedValueChart.ClearGraphs();
            // Title and unit come from the selection's metadata, so the chart follows whichever
            // speed signal is active; a missing unit entry falls back to Unit.None.
            _speedValueChart.Title = _selectedSpeedSignal.MetaData.FirstOfType<ChartTitleMetaData>()?.ChartTitle;
            _speedValueChart.AxisYUnit = _selectedSpeedSignal.MetaData.FirstOfType<ChartAxisYUnitMetaData>()?.Unit ?? Unit.None;

            // A selection can carry no signal. The chart then keeps its title and unit but has no
            // graph.
            if (_selectedSpeedSignal.Signal != null)
            {
                var speedValueSignalDataSource = new NumericSignalOverTimeDataSource(_speedSignalSelector.SelectedSignal.Signal);
                _speedValueChart.AddGraph("Speed", speedValueSignalDataSource, SignalColors.OverTimeValueColor);
            }
        }

        /// <summary>
        /// Every speed selection change goes through the same full refresh, which may create or
        /// remove the chart.
        /// </summary>
        private void SpeedSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
        {
            UpdateSpeedChartActiveState();
        }

        private void InitializeSpeedSignalSelector()
        {
            // The selector chooses between the RPM and steps signals by priority. It falls back to
            // a signal-less selection titled "Speed over Time" when neither is active.
            _speedSignalSelector = new EamSpeedSignalSelector(DeviceModel);
            _speedSignalSelector.SelectedSignalChanged += SpeedSignalSelector_SelectedSignalChanged;
        }

        private void InitializePositionSignalSelector()
        {
            // The handler is attached as soon as the selector exists, so selection changes reach
            // the position chart right after initialization.
            _positionValueSignalSelector = new PositionValueSignalSelector(DeviceModel);
            _positionValueSignalSelector.SelectedSignalChanged += PositionValueSignalSelector_SelectedSignalChanged;
        }
    }
}
