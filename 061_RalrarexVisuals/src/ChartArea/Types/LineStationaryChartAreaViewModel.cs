/*
 * Exposes a line stationary chart area by wrapping a generic ChartAreaViewModel, built from the
 * injected chart view model, title, storage, window manager and path service. Nearly every
 * property and method forwards to that wrapped instance. A few graph-specific calls go straight to
 * ChartVm instead: AddGraph, ClearGraphs, background color, Y offset and range binding, and tick
 * label font sizes. Only InActiveDataSourceInfoText, IsDataSourceActive and ChartHeight raise
 * PropertyChanged from this class; the other setters raise nothing here.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System;
using System.Windows.Media;

namespace Ralrarex.Visuals.ChartArea.Types
{
    public class LineStationaryChartAreaViewModel :
        PropertyChangedBase,
        ILineStationaryChartAreaViewModel
    {
        /// <summary>
        /// The single wrapped area view model. Every forwarding member reads and writes through it,
        /// so its state is effectively the state of this class.
        /// </summary>
        private readonly ChartAreaViewModel<ILineStationaryChartViewModel> _chartAreaVm;

        public LineStationaryChartAreaViewModel(
            ILineStationaryChartViewModel chartVm,
            ChartTitle chartTitle,
            IChartDataStorage chartDataStorage,
            IWindowManager windowManager,
            ILastUsedPathsService lastUsedPathsService)
        {
            // The wrapped instance is built here rather than injected, so this class owns it and
            // disposes it in Dispose.
            _chartAreaVm = new ChartAreaViewModel<ILineStationaryChartViewModel>(
                chartVm,
                chartTitle,
                chartDataStorage,
                windowManager,
                lastUsedPathsService);

            // Four toolbar options are switched on at construction. The reset-data option is not
            // touched, so it keeps the wrapped instance's default.
            HasToolbarPauseOption = true;
            HasToolbarRectangleZoomOption = true;
            HasToolbarAutoScaleOption = true;
            HasToolbarSaveOption = true;
        }

        /// <summary>
        /// Read from the wrapped instance, which was given the constructor's chartVm. The graph,
        /// color, Y binding and font size calls below all go through this property.
        /// </summary>
        public ILineStationaryChartViewModel ChartVm => _chartAreaVm.ChartVm;

        public IChartTitleViewModel ChartTitleVm => _chartAreaVm.ChartTitleVm;

        public IAxisLabelViewModel AxisYLabelVm => _chartAreaVm.AxisYLabelVm;

        public IAxisLabelViewModel AxisXLabelVm => _chartAreaVm.AxisXLabelVm;

        public IChartToolbarViewModel ChartToolbarVm => _chartAreaVm.ChartToolbarVm;

        public YAxisSettingsViewModel YAxisSettingsVm => _chartAreaVm.YAxisSettingsVm;

        /// <summary>
        /// Read-only here; a user-set Y range can only be recorded by the wrapped instance.
        /// </summary>
        public bool AxisYRangeWasSetFromUser => _chartAreaVm.AxisYRangeWasSetFromUser;

        public ChartPropertySelectorViewModel StateGraphSelectorVm => _chartAreaVm.StateGraphSelectorVm;

        public ChartPropertySelectorViewModel ScaleTypeYAxisSelectorVm => _chartAreaVm.ScaleTypeYAxisSelectorVm;

        /// <summary>
        /// The actual axis bounds are read-only pass-throughs. The configured bounds further down
        /// are the settable ones.
        /// </summary>
        public double ActualMinimumAxisX => _chartAreaVm.ActualMinimumAxisX;

        public double ActualMaximumAxisX => _chartAreaVm.ActualMaximumAxisX;

        public double ActualMinimumAxisY => _chartAreaVm.ActualMinimumAxisY;

        public double ActualMaximumAxisY => _chartAreaVm.ActualMaximumAxisY;

        public NumberFormat NumberFormatAxisX => _chartAreaVm.NumberFormatAxisX;

        public NumberFormat NumberFormatAxisY => _chartAreaVm.NumberFormatAxisY;

        public ScaleType ScaleTypeAxisX => _chartAreaVm.ScaleTypeAxisX;

        public ScaleType ScaleTypeAxisY => _chartAreaVm.ScaleTypeAxisY;

        public IChartAxisConfig ConfigAxisX => _chartAreaVm.ConfigAxisX;

        public IChartAxisConfig ConfigAxisY => _chartAreaVm.ConfigAxisY;

        /// <summary>
        /// Slider lists come straight from the wrapped instance. AddSlider, AddRangeSlider and the
        /// two clear methods below also go through it.
        /// </summary>
        public List<IChartSlider> Sliders => _chartAreaVm.Sliders;

        public List<IChartRangeSlider> RangeSliders => _chartAreaVm.RangeSliders;

        public string InActiveDataSourceInfoText
        {
            get => _chartAreaVm.InActiveDataSourceInfoText;
            set
            {
                // Returns early when the new text equals the current one, so PropertyChanged fires
                // only on a real change.
                if (_chartAreaVm.InActiveDataSourceInfoText.Equals(value))
                {
                    return;
                }
                _chartAreaVm.InActiveDataSourceInfoText = value;

                NotifyOfPropertyChange(nameof(InActiveDataSourceInfoText));
            }
        }

        public bool IsDataSourceActive
        {
            get => _chartAreaVm.IsDataSourceActive;
            set
            {
                // Same early return as above: setting the flag to its current value raises no
                // PropertyChanged.
                if (_chartAreaVm.IsDataSourceActive.Equals(value))
                {
                    return;
                }
                _chartAreaVm.IsDataSourceActive = value;

                NotifyOfPropertyChange(nameof(IsDataSourceActive));
            }
        }

        public int ChartHeight
        {
            get => _chartAreaVm.ChartHeight;
            // Unlike the two properties above, ChartHeight notifies on every set, even when the
            // value is unchanged.
            set
            {
                _chartAreaVm.ChartHeight = value;

                NotifyOfPropertyChange(nameof(ChartHeight));
            }
        }

        /// <summary>
        /// A plain pass-through with no notification from this class. The same holds for every
        /// get/set property that follows.
        /// </summary>
        public ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor
        {
            get => _chartAreaVm.SelectedScaleTypeAxisYDescriptor;
            set => _chartAreaVm.SelectedScaleTypeAxisYDescriptor = value;
        }

        public string Title
        {
            get => _chartAreaVm.Title;
            set => _chartAreaVm.Title = value;
        }

        public bool IsToolbarVisible
        {
            get => _chartAreaVm.IsToolbarVisible;
            set => _chartAreaVm.IsToolbarVisible = value;
        }

        /// <summary>
        /// Toolbar option flags. The constructor sets the first four of these to true.
        /// </summary>
        public bool HasToolbarPauseOption
        {
            get => _chartAreaVm.HasToolbarPauseOption;
            set => _chartAreaVm.HasToolbarPauseOption = value;
        }

        public bool HasToolbarRectangleZoomOption
        {
            get => _chartAreaVm.HasToolbarRectangleZoomOption;
            set => _chartAreaVm.HasToolbarRectangleZoomOption = value;
        }

        public bool HasToolbarAutoScaleOption
        {
            get => _chartAreaVm.HasToolbarAutoScaleOption;
            set => _chartAreaVm.HasToolbarAutoScaleOption = value;
        }

        public bool HasToolbarSaveOption
        {
            get => _chartAreaVm.HasToolbarSaveOption;
            set => _chartAreaVm.HasToolbarSaveOption = value;
        }

        public bool HasToolbarResetDataOption
        {
            get => _chartAreaVm.HasToolbarResetDataOption;
            set => _chartAreaVm.HasToolbarResetDataOption = value;
        }

        public bool AutoScaleYIsActive
        {
            get => _chartAreaVm.AutoScaleYIsActive;
            set => _chartAreaVm.AutoScaleYIsActive = value;
        }

        public object Tag
        {
            get => _chartAreaVm.Tag;
            set => _chartAreaVm.Tag = value;
        }

        public bool RectangleZoomIsActive
        {
            get => _chartAreaVm.RectangleZoomIsActive;
            set => _chartAreaVm.RectangleZoomIsActive = value;
        }

        /// <summary>
        /// Pause state is stored on the wrapped instance, not here.
        /// </summary>
        public bool IsPaused
        {
            get => _chartAreaVm.IsPaused;
            set => _chartAreaVm.IsPaused = value;
        }

        public string AxisXLabel
        {
            get => _chartAreaVm.AxisXLabel;
            set => _chartAreaVm.AxisXLabel = value;
        }

        public string AxisYLabel
        {
            get => _chartAreaVm.AxisYLabel;
            set => _chartAreaVm.AxisYLabel = value;
        }

        public Unit AxisXUnit
        {
            get => _chartAreaVm.AxisXUnit;
            set => _chartAreaVm.AxisXUnit = value;
        }

        public Unit AxisYUnit
        {
            get => _chartAreaVm.AxisYUnit;
            set => _chartAreaVm.AxisYUnit = value;
        }

        public NumberFormat MainNumberFormatAxisX
        {
            get => _chartAreaVm.MainNumberFormatAxisX;
            set => _chartAreaVm.MainNumberFormatAxisX = value;
        }

        public NumberFormat MainNumberFormatAxisY
        {
            get => _chartAreaVm.MainNumberFormatAxisY;
            set => _chartAreaVm.MainNumberFormatAxisY = value;
        }

        /// <summary>
        /// Configured bounds are settable values, kept separate from the Actual bounds read above.
        /// </summary>
        public double ConfiguredMinimumAxisX
        {
            get => _chartAreaVm.ConfiguredMinimumAxisX;
            set => _chartAreaVm.ConfiguredMinimumAxisX = value;
        }

        public double ConfiguredMaximumAxisX
        {
            get => _chartAreaVm.ConfiguredMaximumAxisX;
            set => _chartAreaVm.ConfiguredMaximumAxisX = value;
        }

        public double ConfiguredMinimumAxisY
        {
            get => _chartAreaVm.ConfiguredMinimumAxisY;
            set => _chartAreaVm.ConfiguredMinimumAxisY = value;
        }

        public double ConfiguredMaximumAxisY
        {
            get => _chartAreaVm.ConfiguredMaximumAxisY;
            set => _chartAreaVm.ConfiguredMaximumAxisY = value;
        }

        /// <summary>
        /// Write-only: manual tick configs can be handed to the wrapped instance but cannot be read
        /// back through this class.
        /// </summary>
        public AxisTickConfig ManualAxisTickConfigAxisX
        {
            set => _chartAreaVm.ManualAxisTickConfigAxisX = value;
        }

        public AxisTickConfig ManualAxisTickConfigAxisY
        {
            set => _chartAreaVm.ManualAxisTickConfigAxisY = value;
        }

        /// <summary>
        /// Background color is read from and written to the chart view model directly, bypassing
        /// the wrapped area.
        /// </summary>
        public Color BackgroundColor
        {
            get => ChartVm.BackgroundColor;
            set => ChartVm.BackgroundColor = value;
        }

        /// <summary>
        /// Graphs are added on the chart view model rather than on the wrapped area.
        /// </summary>
        public void AddGraph(string title, IStationaryDataSource dataSource, Color color)
        {
            ChartVm.AddGraph(title, dataSource, color);
        }

        public void ClearGraphs()
        {
            ChartVm.ClearGraphs();
        }

        /// <summary>
        /// Disposes only the wrapped instance. ChartVm is not disposed directly here.
        /// </summary>
        public void Dispose()
        {
            _chartAreaVm.Dispose();
        }

        /// <summary>
        /// Argument order: the Y bounds come before the X bounds, and they are forwarded in that
        /// same order.
        /// </summary>
        public void SetAxesRanges(double yRangeMin, double yRangeMax, double xRangeMin, double xRangeMax)
        {
            _chartAreaVm.SetAxesRanges(yRangeMin, yRangeMax, xRangeMin, xRangeMax);
        }

        public void ResetAxesRanges()
        {
            _chartAreaVm.ResetAxesRanges();
        }

        public void SetAxisXRange(double xRangeMin, double xRangeMax)
        {
            _chartAreaVm.SetAxisXRange(xRangeMin, xRangeMax);
        }

        /// <summary>
        /// The two values are forwarded as the Y range, whatever their parameter names suggest.
        /// </summary>
        public void SetAxisYRange(double xRangeMin, double xRangeMax)
        {
            _chartAreaVm.SetAxisYRange(xRangeMin, xRangeMax);
        }

        /// <summary>
        /// The minimum and maximum of the Y range can also be set one at a time.
        /// </summary>
        public void SetAxisYMinRange(double minRange)
        {
            _chartAreaVm.SetAxisYMinRange(minRange);
        }

        public void SetAxisYMaxRange(double maxRange)
        {
            _chartAreaVm.SetAxisYMaxRange(maxRange);
        }

        public void ResetAxisXRange()
        {
            _chartAreaVm.ResetAxisXRange();
        }

        public void ResetAxisYRange()
        {
            _chartAreaVm.ResetAxisYRange();
        }

        /// <summary>
        /// Tick customization comes in automatic and manual variants for each axis, each forwarded
        /// unchanged.
        /// </summary>
        public void CustomizeTicksAutomaticallyOnAxisX()
        {
            _chartAreaVm.CustomizeTicksAutomaticallyOnAxisX();
        }

        public void CustomizeTicksAutomaticallyOnAxisY()
        {
            _chartAreaVm.CustomizeTicksAutomaticallyOnAxisY();
        }

        public void CustomizeTicksManuallyOnAxisX()
        {
            _chartAreaVm.CustomizeTicksManuallyOnAxisX();
        }

        public void CustomizeTicksManuallyOnAxisY()
        {
            _chartAreaVm.CustomizeTicksManuallyOnAxisY();
        }

        /// <summary>
        /// Major tick positions come from the wrapped instance and are returned as it gives them.
        /// </summary>
        public double[] GetMajorTicksOfAxisX()
        {
            return _chartAreaVm.GetMajorTicksOfAxisX();
        }

        public double[] GetMajorTicksOfAxisY()
        {
            return _chartAreaVm.GetMajorTicksOfAxisY();
        }

        /// <summary>
        /// Unit binding goes to the axis label view models rather than to the wrapped area itself.
        /// </summary>
        public void BindAxisXUnitToParameter(IStateParameter parameter)
        {
            AxisXLabelVm.BindUnitToParameter(parameter);
        }

        public void BindAxisYUnitToParameter(IStateParameter parameter)
        {
            AxisYLabelVm.BindUnitToParameter(parameter);
        }

        public void BindAxisXOffsetToParameter(ILongParameter parameter, float scaleFactor)
        {
            _chartAreaVm.BindAxisXOffsetToParameter(parameter, scaleFactor);
        }

        /// <summary>
        /// The routing is asymmetric: the X offset and range bindings go through the wrapped area,
        /// while the Y bindings go to the chart view model.
        /// </summary>
        public void BindAxisYOffsetToParameter(ILongParameter parameter, float scaleFactor)
        {
            ChartVm.BindAxisYOffsetToParameter(parameter, scaleFactor);
        }

        /// <summary>
        /// scaleFactor defaults to 1 when the caller omits it. The same default applies to the Y
        /// variant below.
        /// </summary>
        public void BindAxisXRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter, float scaleFactor = 1)
        {
            _chartAreaVm.BindAxisXRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
        }

        public void BindAxisYRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter, float scaleFactor = 1)
        {
            ChartVm.BindAxisYRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);
        }

        /// <summary>
        /// Refresh start and stop both go through the wrapped area rather than through ChartVm.
        /// </summary>
        public void StartRefreshTrigger()
        {
            _chartAreaVm.StartRefreshTrigger();
        }

        public void StopRefreshTrigger()
        {
            _chartAreaVm.StopRefreshTrigger();
        }

        /// <summary>
        /// Returns the slider that the wrapped instance creates, so callers can keep a handle to
        /// it.
        /// </summary>
        public ChartRangeSlider<T> AddRangeSlider<T>(ChartRangeSliderConfig chartRangeSliderConfig, IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler)
        {
            return _chartAreaVm.AddRangeSlider(chartRangeSliderConfig, lowerValueHandler, upperValueHandler);
        }

        public ChartSlider<T> AddSlider<T>(ChartSliderConfig chartSliderConfig, IValueHandler<T> valueHandler)
        {
            return _chartAreaVm.AddSlider(chartSliderConfig, valueHandler);
        }

        public void ClearSliders()
        {
            _chartAreaVm.ClearSliders();
        }

        public void ClearRangeSliders()
        {
            _chartAreaVm.ClearRangeSliders();
        }

        public void ResetView()
        {
            _chartAreaVm.ResetView();
        }

        public IEnumerable<IChartData> GetDataForStoring()
        {
            return _chartAreaVm.GetDataForStoring();
        }

        /// <summary>
        /// Tick label font sizes are set on the chart view model directly.
        /// </summary>
        public void SetAxisXTickLabelsFontSize(double fontSize)
        {
            ChartVm.SetAxisXTickLabelsFontSize(fontSize);
        }

        public void SetAxisYTickLabelsFontSize(double fontSize)
        {
            ChartVm.SetAxisYTickLabelsFontSize(fontSize);
        }

        public void ResetData()
        {
            _chartAreaVm.ResetData();
        }
    }
}
