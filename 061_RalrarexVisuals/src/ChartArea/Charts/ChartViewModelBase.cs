/*
 * Wraps a chart control in a bindable view model that owns the chart, its primary X and Y axes,
 * its sliders and two timers that rescale the axes while auto-scale or grow-only scale is on. The
 * constructor builds the chart, axes, zoom and settings inside one update bracket and reads stored
 * settings last, so they override the defaults. Range and scale changes are passed to the axes on
 * the UI thread, then the left margin is recomputed and the change is written back through the
 * optional settings helper. Pausing stops the subclass refresh and keeps a data snapshot;
 * rectangle zoom takes effect only while paused. The left margin is the larger of this chart's own
 * need and the widest need among charts synced with it.
 */
using Ralrarex.Common.Logging;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.Utils;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Views.ViewXY;
using ScaleType = Ralrarex.Visuals.ChartArea.Charts.Axes.ScaleType;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Ralrarex.Visuals.ChartArea.Charts
{
    /// <summary>
    /// Subclasses supply the data, the Y auto-scale descriptor and the refresh start and stop; this
    /// base handles axes, ranges, zoom, pause, sliders and margin sync.
    /// </summary>
    public abstract class ChartViewModelBase : ItemBindableBase, IChartViewModel, IHaveSelectedScaleTypeAxisYDescriptor
    {
        private static readonly ILogger Logger = Common.Logging.Logger<ChartViewModelBase>.Create();
        /// <summary>
        /// A Y tick label longer than this many characters switches the margin to Extended; a
        /// five-character label such as "10000" keeps Default, while a six-character one such as
        /// "-1.250" does not.
        /// </summary>
        private const int YAxisTickStringLengthThreshold = 5;

        private readonly IChartAxisConfig _xAxisConfig;
        private readonly IChartAxisConfig _yAxisConfig;
        /// <summary>
        /// Charts whose required Y-axis width feeds RequestedAxisYWidth; as a set, a chart passed
        /// in again is counted once.
        /// </summary>
        private readonly HashSet<IHaveSyncableAxisYWidth> _axisYWidthSyncedChartVms = new HashSet<IHaveSyncableAxisYWidth>();
        /// <summary>
        /// Null when no ChartSetting is given; every use goes through ?. so settings are then
        /// neither read nor written.
        /// </summary>
        protected readonly ChartSettingSynchronizationHelper SettingSyncHelper;

        /// <summary>
        /// Bounds gathered by grow-only scaling; null means not yet seeded from a descriptor.
        /// </summary>
        private double? _growOnlyRangMax;
        private double? _growOnlyRangMin;
        private bool _isDisposed;
        private bool _isPaused;

        /// <summary>
        /// Last descriptors applied by auto-scaling; setting them to null on deactivation lets the
        /// next activation apply the first descriptor again.
        /// </summary>
        private AutoScaleDescriptor _lastAutoScaleXDescriptor;
        private AutoScaleDescriptor _lastAutoScaleYDescriptor;
        /// <summary>
        /// Kept so each margin update passes the current Y tick font size to the configurator.
        /// </summary>
        private double _axisYTickLabelsFontSize = 12;

        private bool _rectangleZoomIsActive;
        /// <summary>
        /// The Y timer serves both auto-scale and grow-only scale; its handler picks which one
        /// runs.
        /// </summary>
        private ITimer _refreshTriggerAutoScaleX;
        private ITimer _refreshTriggerScaleY;

        /// <summary>
        /// Requested is the widest need among synced charts, required is this chart's own; the
        /// margin uses the larger of the two.
        /// </summary>
        private LeftChartMargin _requestedLeftChartMargin;
        private LeftChartMargin _requiredLeftChartMargin;

        /// <summary>
        /// Filled by ActivatePause and returned by GetDataForStoring while paused.
        /// </summary>
        protected IEnumerable<IChartData> SnapShotOfDataOnPaused;

        protected ChartViewModelBase(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig, ChartSetting chartSetting, IResourceManager resourceManager)
        {
            _xAxisConfig = xAxisConfig ?? throw new ArgumentNullException(nameof(xAxisConfig));
            _yAxisConfig = yAxisConfig ?? throw new ArgumentNullException(nameof(yAxisConfig));

            // The settings helper is only created when a setting object is supplied.
            if (chartSetting != null)
            {
                SettingSyncHelper = new ChartSettingSynchronizationHelper(chartSetting, this);
            }

            // The chart must exist before the configurator, which is built around it.
            Lc = ChartUtils.InitializeLanneRen();
            ChartConfigurator = new ChartConfigurator(Lc, resourceManager);

            // Timers are created before ReadSettings, whose auto-scale setters start or stop them.
            InitializeRefreshTriggersForAutoScale();

            // All setup runs inside one update bracket; InitializeAxes comes first because every
            // later step uses PrimaryAxisX and PrimaryAxisY.
            BeginLcUpdateOnUiThread();
            InitializeAxes();
            InitializeRectangleZoom();
            ResetAxesRanges();
            CustomizeChart();
            CustomizeAxes();
            ReadSettings();
            // Tick labels are only known after rendering, so the margin is computed again after
            // the first render that has Y ticks.
            QueueLeftChartMarginUpdate();
            EndLcUpdateOnUiThread();

            // Chart messages are filtered and logged by Lc_ChartMessage.
            Lc.ChartMessage += Lc_ChartMessage;
        }

        public abstract void StartRefreshTrigger();

        public abstract void StopRefreshTrigger();

        public List<IChartRangeSlider> RangeSliders { get; set; } = new List<IChartRangeSlider>();

        public List<IChartSlider> Sliders { get; set; } = new List<IChartSlider>();

        public LanneRen Lc { get; private set; }

        public PrimaryAxisX PrimaryAxisX { get; private set; }

        public PrimaryAxisY PrimaryAxisY { get; private set; }

        public ChartConfigurator ChartConfigurator { get; set; }

        public object Tag { get; set; }

        //--Range
        public AxisRanges AxisXRanges { get; private set; }
        public AxisRanges AxisYRanges { get; private set; }

        public NumberFormat NumberFormatAxisX => PrimaryAxisX.NumberFormat;

        public NumberFormat NumberFormatAxisY => PrimaryAxisY.NumberFormat;

        public ScaleType ScaleTypeAxisX => PrimaryAxisX.ScaleType;

        public ScaleType ScaleTypeAxisY => PrimaryAxisY.ScaleType;

        //--x-Axis
        public IChartAxisConfig ConfigAxisX => PrimaryAxisX.Config;

        /// <summary>
        /// The getter reads the axis directly; the setter is sent to the UI thread.
        /// </summary>
        public Unit AxisXUnit
        {
            get => PrimaryAxisX.Unit;
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.Unit = value);
        }


        //-y-Axis
        public IChartAxisConfig ConfigAxisY => PrimaryAxisY.Config;

        public Unit AxisYUnit
        {
            get => PrimaryAxisY.Unit;
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.Unit = value);
        }

        public Color BackgroundColor
        {
            get => ChartConfigurator.GetBackgroundColor();
            set => ChartConfigurator.SetBackgroundColor(value);
        }

        /// <summary>
        /// Virtual so subclasses can react when the Y scale type changes.
        /// </summary>
        public virtual ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor
        {
            get => PrimaryAxisY.SelectedScaleTypeDescriptor;
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.SelectedScaleTypeDescriptor = value);
        }

        public NumberFormat MainNumberFormatAxisX
        {
            get => PrimaryAxisX.MainNumberFormat;
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.MainNumberFormat = value);
        }

        /// <summary>
        /// The branch reads the axis value back after setting it, so activation follows what the
        /// axis holds; the setting is written and the change notified afterwards.
        /// </summary>
        public bool GrowOnlyScaleYIsActive
        {
            get => PrimaryAxisY.GrowOnlyScaleIsActive;
            set
            {
                ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.GrowOnlyScaleIsActive = value);

                // Activation scales once and starts the shared Y timer; deactivation stops it and
                // clears the gathered bounds.
                if (PrimaryAxisY.GrowOnlyScaleIsActive)
                {
                    ActivateGrowOnlyScaleY();
                }
                else
                {
                    DeactivateGrowOnlyScaleY();
                }

                SettingSyncHelper?.WriteAxisYIsGrowOnlyScaled();
                NotifyOfPropertyChange();
            }
        }

        public NumberFormat MainNumberFormatAxisY
        {
            get => PrimaryAxisY.MainNumberFormat;
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.MainNumberFormat = value);
        }

        /// <summary>
        /// Writes the reversed state to the settings after the axis is updated.
        /// </summary>
        public bool AxisYIsReversed
        {
            get => PrimaryAxisY.Reversed;
            set
            {
                ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.Reversed = value);

                SettingSyncHelper?.WriteAxisYIsReversed();
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Write-only; the config is applied when CustomizeTicksManuallyOnAxisX is called.
        /// </summary>
        public IAxisTickConfig ManualAxisTickConfigAxisX
        {
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.ManualAxisTickConfig = value);
        }

        public IAxisTickConfig ManualAxisTickConfigAxisY
        {
            set => ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.ManualAxisTickConfig = value);
        }

        //--Rectangle Zoom
        public bool RectangleZoomIsActive
        {
            get => _rectangleZoomIsActive;
            set
            {
                // Set returns false when the value is unchanged, so activation or deactivation
                // runs only on a real change.
                if (!Set(ref _rectangleZoomIsActive, value))
                {
                    return;
                }

                // ActivateRectangleZoom changes the chart only while paused; the flag is still
                // stored otherwise.
                if (_rectangleZoomIsActive)
                {
                    ActivateRectangleZoom();
                }
                else
                {
                    DeactivateRectangleZoom();
                }
            }
        }

        //--Pause
        public bool IsPaused
        {
            get => _isPaused;
            set
            {
                // Same guard as rectangle zoom: repeated writes of the same value do nothing.
                if (!Set(ref _isPaused, value))
                {
                    return;
                }

                // Pausing stops refresh and takes a snapshot; resuming restarts refresh and turns
                // rectangle zoom off.
                if (_isPaused)
                {
                    ActivatePause();
                }
                else
                {
                    DeactivatePause();
                }
            }
        }

        //--Autoscale
        public bool AutoScaleXIsActive
        {
            get => PrimaryAxisX.AutoScaleIsActive;
            set
            {
                ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.AutoScaleIsActive = value);

                // Activation applies the X descriptor once and then starts the X timer;
                // deactivation stops it, forgets the last descriptor and resets the range.
                if (PrimaryAxisX.AutoScaleIsActive)
                {
                    ActivateAutoScaleX();
                }
                else
                {
                    DeactivateAutoScaleX();
                }

                SettingSyncHelper?.WriteAxisXIsAutoScaled();
                NotifyOfPropertyChange();
            }
        }

        public bool AutoScaleYIsActive
        {
            get => PrimaryAxisY.AutoScaleIsActive;
            set
            {
                ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.AutoScaleIsActive = value);

                // Activation scales Y once and starts the shared Y timer; deactivation stops that
                // timer and resets the Y range.
                if (PrimaryAxisY.AutoScaleIsActive)
                {
                    ActivateAutoScaleY();
                }
                else
                {
                    DeactivateAutoScaleY();
                }

                SettingSyncHelper?.WriteAxisYIsAutoScaled();
                NotifyOfPropertyChange();
            }
        }

        public LeftChartMargin RequestedAxisYWidth
        {
            get => _requestedLeftChartMargin;
            // A new requested width recomputes the margin; an unchanged one does nothing.
            private set
            {
                if (Set(ref _requestedLeftChartMargin, value))
                {
                    UpdateLeftChartMargin();
                }
            }
        }

        public LeftChartMargin RequiredAxisYWidth
        {
            get => _requiredLeftChartMargin;
            private set => Set(ref _requiredLeftChartMargin, value);
        }

        /// <summary>
        /// Keeps the minimum configured by code and replaces only the maximum.
        /// </summary>
        public virtual void SetAxisXMaxRangeByUser(double? xRangeMax)
        {
            ChartUtils.ExecuteOnUiThread(() =>
                PrimaryAxisX.SetRangeByUser(PrimaryAxisX.ConfiguredMinimumByCode, xRangeMax));

            SettingSyncHelper?.WriteAxisXMaxRange();
        }

        /// <summary>
        /// The margin is recomputed inside the same bracket because a new range can change the tick
        /// label lengths.
        /// </summary>
        public void SetAxisYRangeByUser(double? yRangeMin, double? yRangeMax)
        {
            BeginLcUpdateOnUiThread();
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.SetRangeByUser(yRangeMin, yRangeMax));
            UpdateLeftChartMargin();
            EndLcUpdateOnUiThread();

            SettingSyncHelper?.WriteAxisYRanges();
        }

        /// <summary>
        /// Keeps the user's maximum and replaces the minimum.
        /// </summary>
        public void SetAxisYMinRangeByUser(double? yRangeMin)
        {
            BeginLcUpdateOnUiThread();
            ChartUtils.ExecuteOnUiThread(() =>
                PrimaryAxisY.SetRangeByUser(yRangeMin, AxisYRanges.ConfiguredMaximumByUser));
            UpdateLeftChartMargin();
            EndLcUpdateOnUiThread();

            SettingSyncHelper?.WriteAxisYRanges();
        }

        /// <summary>
        /// Keeps the user's minimum and replaces the maximum.
        /// </summary>
        public void SetAxisYMaxRangeByUser(double? yRangeMax)
        {
            BeginLcUpdateOnUiThread();
            ChartUtils.ExecuteOnUiThread(() =>
                PrimaryAxisY.SetRangeByUser(AxisYRanges.ConfiguredMinimumByUser, yRangeMax));
            UpdateLeftChartMargin();
            EndLcUpdateOnUiThread();

            SettingSyncHelper?.WriteAxisYRanges();
        }

        /// <summary>
        /// Note the parameter order, Y before X; the Y call opens its own bracket inside this one.
        /// </summary>
        public void SetAxesRangesByCode(double yRangeMin, double yRangeMax, double xRangeMin, double xRangeMax)
        {
            BeginLcUpdateOnUiThread();
            SetAxisXRangeByCode(xRangeMin, xRangeMax);
            SetAxisYRangeByCode(yRangeMin, yRangeMax);
            EndLcUpdateOnUiThread();
        }

        public void ResetAxesRanges()
        {
            BeginLcUpdateOnUiThread();
            ResetAxisXRange();
            ResetAxisYRange();
            EndLcUpdateOnUiThread();
        }

        /// <summary>
        /// Virtual so subclasses can adjust X ranges; X changes don't touch the margin, which
        /// depends on Y ticks only.
        /// </summary>
        public virtual void SetAxisXRangeByCode(double xRangeMin, double xRangeMax)
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.SetRangeByCode(xRangeMin, xRangeMax));
        }

        public void SetAxisYRangeByCode(double yRangeMin, double yRangeMax)
        {
            BeginLcUpdateOnUiThread();
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.SetRangeByCode(yRangeMin, yRangeMax));
            UpdateLeftChartMargin();
            EndLcUpdateOnUiThread();
        }

        /// <summary>
        /// Resets the X axis on the UI thread with no margin update.
        /// </summary>
        public virtual void ResetAxisXRange()
        {
            ChartUtils.ExecuteOnUiThread(() =>
                PrimaryAxisX.ResetRange());
        }

        /// <summary>
        /// Resetting Y changes its ticks, so the margin is recomputed in the same bracket.
        /// </summary>
        public void ResetAxisYRange()
        {
            BeginLcUpdateOnUiThread();
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.ResetRange());
            UpdateLeftChartMargin();
            EndLcUpdateOnUiThread();
        }

        /// <summary>
        /// The flag is set first so later activate or deactivate calls skip Start and Stop on the
        /// disposed timers.
        /// </summary>
        public override void Dispose()
        {
            _isDisposed = true;

            base.Dispose();

            // Each timer is stopped and unhooked before disposal, so no handler runs on a disposed
            // view model.
            _refreshTriggerAutoScaleX.Stop();
            _refreshTriggerAutoScaleX.Elapsed -= RefreshTriggerAutoScaleXOnElapsed;
            _refreshTriggerAutoScaleX.Dispose();

            _refreshTriggerScaleY.Stop();
            _refreshTriggerScaleY.Elapsed -= RefreshTriggerScaleYOnElapsed;
            _refreshTriggerScaleY.Dispose();

            ChartUtils.ExecuteOnUiThread(() =>
            {
                // Sliders are cleared before the axes they point to are disposed.
                ClearRangeSliders();
                ClearSliders();
                PrimaryAxisX.Dispose();
                PrimaryAxisY.Dispose();

                // A failure while detaching or disposing the chart is logged at debug level and
                // swallowed, so Lc is still set to null.
                try
                {
                    if (Lc != null)
                    {
                        Lc.ViewXY.BeforeZooming -= ViewXY_BeforeZooming;
                        Lc.ChartMessage -= Lc_ChartMessage;
                        Lc.AfterRendering -= Lc_AfterRendering_UpdateLeftChartMargin;
                        Lc.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    Logger.Debug(exception, "Chart could not be disposed.");
                }

                GC.SuppressFinalize(this);
                Lc = null;
            });
        }

        /// <summary>
        /// While paused this returns the snapshot taken when pausing, not live data.
        /// </summary>
        public virtual IEnumerable<IChartData> GetDataForStoring()
        {
            return IsPaused ? SnapShotOfDataOnPaused : GetData();
        }

        /// <summary>
        /// Order: ranges, Y reversed, then X and Y auto-scale; the auto-scale setters may start
        /// timers.
        /// </summary>
        public virtual void ReadSettings()
        {
            SettingSyncHelper?.ReadAxesRanges();
            SettingSyncHelper?.ReadAxisYIsReversed();
            SettingSyncHelper?.ReadAxisXIsAutoScaled();
            SettingSyncHelper?.ReadAxisYIsAutoScaled();
        }

        /// <summary>
        /// The config is pointed at this chart and its axes before the slider is built from it;
        /// adding locks the list, as clearing does.
        /// </summary>
        public virtual ChartRangeSlider<T> AddRangeSlider<T>(ChartRangeSliderConfig chartRangeSliderConfig, IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler, bool selfLimiting = true)
        {
            chartRangeSliderConfig.AssignedChart = Lc;
            chartRangeSliderConfig.AssignedAxisX = PrimaryAxisX;
            chartRangeSliderConfig.AssignedAxisY = PrimaryAxisY;

            var slider = new ChartRangeSlider<T>(lowerValueHandler, upperValueHandler, PrimaryAxisX, PrimaryAxisY,
                chartRangeSliderConfig, ChartConfigurator, selfLimiting);
            lock (RangeSliders)
            {
                RangeSliders.Add(slider);
            }

            return slider;
        }

        /// <summary>
        /// Same as AddRangeSlider for a single-value slider; the last constructor argument is
        /// passed as null.
        /// </summary>
        public virtual ChartSlider<T> AddSlider<T>(ChartSliderConfig chartSliderConfig, IValueHandler<T> valueHandler)
        {
            chartSliderConfig.AssignedChart = Lc;
            chartSliderConfig.AssignedAxisX = PrimaryAxisX;
            chartSliderConfig.AssignedAxisY = PrimaryAxisY;

            var slider = new ChartSlider<T>(valueHandler, PrimaryAxisX, PrimaryAxisY, chartSliderConfig, ChartConfigurator, null);
            lock (Sliders)
            {
                Sliders.Add(slider);
            }

            return slider;
        }

        /// <summary>
        /// Each slider is disposed, then the list emptied, under the same lock used when adding.
        /// </summary>
        public void ClearSliders()
        {
            lock (Sliders)
            {
                Sliders.ForEach(slider => slider.Dispose());
                Sliders.Clear();
            }
        }

        public void ClearRangeSliders()
        {
            lock (RangeSliders)
            {
                RangeSliders.ForEach(slider => slider.Dispose());
                RangeSliders.Clear();
            }
        }

        /// <summary>
        /// Turns off rectangle zoom and Y auto-scale, then resets both ranges; X auto-scale is left
        /// as it is.
        /// </summary>
        public virtual void ResetView()
        {
            BeginLcUpdateOnUiThread();
            RectangleZoomIsActive = false;
            AutoScaleYIsActive = false;
            ResetAxesRanges();
            EndLcUpdateOnUiThread();
        }

        /// <summary>
        /// Applies the config set through ManualAxisTickConfigAxisX.
        /// </summary>
        public void CustomizeTicksManuallyOnAxisX()
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.ApplyManualAxisTickCustomization());
        }

        public void CustomizeTicksManuallyOnAxisY()
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.ApplyManualAxisTickCustomization());
        }

        public void CustomizeTicksAutomaticallyOnAxisX()
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.ApplyAutomaticAxisTickCustomization());
        }

        public void CustomizeTicksAutomaticallyOnAxisY()
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.ApplyAutomaticAxisTickCustomization());
        }

        /// <summary>
        /// Read directly, not on the UI thread.
        /// </summary>
        public double[] GetMajorTicksOfAxisX()
        {
            return PrimaryAxisX.GetMajorTicks();
        }

        public double[] GetMajorTicksOfAxisY()
        {
            return PrimaryAxisY.GetMajorTicks();
        }

        public void BindAxisXOffsetToParameter(ILongParameter parameter, float scaleFactor)
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.BindOffsetToParameter(parameter, scaleFactor));
        }

        public void BindAxisXRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter, float scaleFactor = 1)
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisX.BindRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor));
        }

        public void SetAxisXTickLabelsFontSize(double fontSize)
        {
            BeginLcUpdateOnUiThread();
            ChartConfigurator.SetAxisTickLabelsFontSize(PrimaryAxisX, fontSize);
            EndLcUpdateOnUiThread();
        }

        /// <summary>
        /// The size is stored before applying it so later margin updates use the same value.
        /// </summary>
        public void SetAxisYTickLabelsFontSize(double fontSize)
        {
            _axisYTickLabelsFontSize = fontSize;
            BeginLcUpdateOnUiThread();
            ChartConfigurator.SetAxisTickLabelsFontSize(PrimaryAxisY, fontSize);
            EndLcUpdateOnUiThread();
        }

        /// <summary>
        /// Adds the given charts to the synced set, then picks the width with the largest
        /// GetDefaultValue&lt;double&gt;(); with an empty set the default of LeftChartMargin
        /// results.
        /// </summary>
        public void UpdateRequestedAxisYWidth(IEnumerable<IHaveSyncableAxisYWidth> others)
        {
            _axisYWidthSyncedChartVms.AddValidRange(others);
            RequestedAxisYWidth = _axisYWidthSyncedChartVms.Select(x => x.RequiredAxisYWidth)
                .OrderBy(x => x.GetDefaultValue<double>()).LastOrDefault();
        }

        public void BindAxisYOffsetToParameter(IDeviceParameter parameter, float scaleFactor)
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.BindOffsetToParameter(parameter, scaleFactor));
        }

        public void BindAxisYRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter, float scaleFactor = 1)
        {
            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.BindRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor));
        }

        /// <summary>
        /// Returning null makes AutoScaleAxis do nothing, so X auto-scale has no effect unless a
        /// subclass overrides this.
        /// </summary>
        protected virtual AutoScaleDescriptor GetAutoScaleXDescriptor(AutoScaleDescriptor lastAutoScaleDescriptor) { return null; }

        protected abstract IEnumerable<IChartData> GetData();

        /// <summary>
        /// Existing axes are disposed and replaced inside one update; the range wrappers are built
        /// after the UI-thread block has assigned the new axes.
        /// </summary>
        protected virtual void InitializeAxes()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();

                Lc.ViewXY.XAxes.DisposeAllAndClear();
                Lc.ViewXY.YAxes.DisposeAllAndClear();

                PrimaryAxisX = Lc.ViewXY.XAxes.AddChained(new PrimaryAxisX(Lc, _xAxisConfig, ChartConfigurator));
                PrimaryAxisY = Lc.ViewXY.YAxes.AddChained(new PrimaryAxisY(Lc, _yAxisConfig, ChartConfigurator));

                Lc.EndUpdate();
            });

            AxisXRanges = new AxisRanges(PrimaryAxisX);
            AxisYRanges = new AxisRanges(PrimaryAxisY);
        }

        /// <summary>
        /// Static customization of both axes, then a margin update for the new tick labels.
        /// </summary>
        protected virtual void CustomizeAxes()
        {
            ChartConfigurator.CustomizeAsStaticAxis(PrimaryAxisX);
            ChartConfigurator.CustomizeAsStaticAxis(PrimaryAxisY);

            UpdateLeftChartMargin();
        }

        protected virtual void CustomizeChart()
        {
            ChartConfigurator.CustomizeChart();
        }

        /// <summary>
        /// Receives the last applied descriptor; returning null skips the scaling pass.
        /// </summary>
        protected abstract AutoScaleDescriptor GetAutoScaleYDescriptor(AutoScaleDescriptor lastAutoScaleDescriptor);

        /// <summary>
        /// Zoom is only switched on while paused; BeforeZooming is hooked so too narrow zooms can
        /// be cancelled.
        /// </summary>
        protected virtual void ActivateRectangleZoom()
        {
            if (!IsPaused)
            {
                return;
            }

            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction = UserInteractiveDeviceButtonAction.RectangleZoom;
                Lc.ViewXY.BeforeZooming += ViewXY_BeforeZooming;
                PrimaryAxisX.ZoomingEnabled = true;
                PrimaryAxisY.ZoomingEnabled = true;
                ChartConfigurator.CustomizeTicksAutomatically(PrimaryAxisY);
                Lc.EndUpdate();
            });
        }

        /// <summary>
        /// Clears the zoom stack, unhooks the zoom check and resets both ranges, so the view
        /// returns to the unzoomed ranges.
        /// </summary>
        protected virtual void DeactivateRectangleZoom()
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction = UserInteractiveDeviceButtonAction.NoAction;
                Lc.ViewXY.ClearZoomStack();
                Lc.ViewXY.BeforeZooming -= ViewXY_BeforeZooming;
                PrimaryAxisX.ZoomingEnabled = false;
                PrimaryAxisY.ZoomingEnabled = false;
                ResetAxesRanges();
                Lc.EndUpdate();
            });
        }

        /// <summary>
        /// Refresh is stopped before the snapshot is taken.
        /// </summary>
        protected virtual void ActivatePause()
        {
            StopRefreshTrigger();
            SnapShotOfDataOnPaused = GetData();
        }

        /// <summary>
        /// Example: ticks formatted as "0.000", "0.500" and "-0.500" give Extended, because
        /// "-0.500" has six characters.
        /// </summary>
        protected void UpdateLeftChartMargin()
        {
            RequiredAxisYWidth = PrimaryAxisY.GetMajorTicks().Any(x =>
                x.ToNumberString(NumberFormatAxisY).Length > YAxisTickStringLengthThreshold) ? LeftChartMargin.Extended : LeftChartMargin.Default;

            // Orders both widths by their GetDefaultValue<double>() and takes the last, which is
            // the larger.
            var largerLeftChartMargin = new[] { RequiredAxisYWidth, RequestedAxisYWidth }.OrderBy(x => x.GetDefaultValue<double>()).LastOrDefault();
            ChartConfigurator.SetLeftChartMargin(largerLeftChartMargin, _axisYTickLabelsFontSize);
        }

        protected void AutoScaleAxisY()
        {
            AutoScaleAxis(PrimaryAxisY, GetAutoScaleYDescriptor(_lastAutoScaleYDescriptor), ref _lastAutoScaleYDescriptor);
        }

        /// <summary>
        /// Stops the shared Y timer, resets the Y range and clears the gathered bounds, so the next
        /// activation seeds them again.
        /// </summary>
        private void DeactivateGrowOnlyScaleY()
        {
            if (_isDisposed == false)
            {
                _refreshTriggerScaleY.Stop();
            }

            _lastAutoScaleXDescriptor = null;

            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.ResetRange());

            _growOnlyRangMax = null;
            _growOnlyRangMin = null;
        }

        private void AutoScaleAxisX()
        {
            AutoScaleAxis(PrimaryAxisX, GetAutoScaleXDescriptor(_lastAutoScaleXDescriptor), ref _lastAutoScaleXDescriptor);
        }

        /// <summary>
        /// A null descriptor, or one equal to _lastAutoScaleYDescriptor, causes no change;
        /// otherwise it is stored through the ref parameter before the range check.
        /// </summary>
        private void AutoScaleAxis(IPrimaryAxis primaryAxis, AutoScaleDescriptor actualScaleDescriptor, ref AutoScaleDescriptor lastScaleDescriptor)
        {
            if (actualScaleDescriptor == null || actualScaleDescriptor.Equals(_lastAutoScaleYDescriptor))
            {
                return;
            }

            lastScaleDescriptor = actualScaleDescriptor;

            // The logarithmic bounds are used for a log axis, the linear ones otherwise.
            var bIsLogarithmic = primaryAxis.ScaleType == ScaleType.Logarithmic;
            var minRange = bIsLogarithmic ? actualScaleDescriptor.MinRangeForLogScale : actualScaleDescriptor.MinRangeForLinearScale;
            var maxRange = bIsLogarithmic ? actualScaleDescriptor.MaxRangeForLogScale : actualScaleDescriptor.MaxRangeForLinearScale;

            // If the axis already shows these bounds within EqualsToOneThousandth, it is not set
            // again.
            if (primaryAxis.ActualMinimum.EqualsToOneThousandth(minRange) &&
                primaryAxis.ActualMaximum.EqualsToOneThousandth(maxRange))
            {
                return;
            }

            ChartUtils.ExecuteOnUiThread(() => primaryAxis.SetRangeByAutoScale(minRange, maxRange));

            // Only the Y axis affects the left margin.
            if (primaryAxis is IPrimaryAxisY)
            {
                UpdateLeftChartMargin();
            }
        }

        /// <summary>
        /// Both timers are created with 500 and hooked up but not started; the activate methods
        /// start them.
        /// </summary>
        private void InitializeRefreshTriggersForAutoScale()
        {
            _refreshTriggerAutoScaleX = new Common.Utils.Timer(500);
            _refreshTriggerAutoScaleX.Elapsed += RefreshTriggerAutoScaleXOnElapsed;

            _refreshTriggerScaleY = new Common.Utils.Timer(500);
            _refreshTriggerScaleY.Elapsed += RefreshTriggerScaleYOnElapsed;
        }

        /// <summary>
        /// The handler unhooks itself while scaling and rehooks in finally, so a tick during the
        /// work does not re-enter it, and it is rehooked even if scaling throws.
        /// </summary>
        private void RefreshTriggerAutoScaleXOnElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                _refreshTriggerAutoScaleX.Elapsed -= RefreshTriggerAutoScaleXOnElapsed;

                AutoScaleAxisX();
            }
            finally
            {
                _refreshTriggerAutoScaleX.Elapsed += RefreshTriggerAutoScaleXOnElapsed;
            }
        }

        /// <summary>
        /// Auto-scale wins over grow-only when both flags are set; with neither set a tick does
        /// nothing.
        /// </summary>
        private void RefreshTriggerScaleYOnElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                _refreshTriggerScaleY.Elapsed -= RefreshTriggerScaleYOnElapsed;

                if (AutoScaleYIsActive)
                {
                    AutoScaleAxisY();
                }
                else if (GrowOnlyScaleYIsActive)
                {
                    GrowOnlyScaleAxisY();
                }
            }
            finally
            {
                _refreshTriggerScaleY.Elapsed += RefreshTriggerScaleYOnElapsed;
            }
        }

        /// <summary>
        /// Trace: a first descriptor of 0..10 seeds both bounds and the equality check returns with
        /// no range set; a later 2..15 keeps 0 and raises the max to 15, giving 0..15; then -5..12
        /// gives -5..15.
        /// </summary>
        private void GrowOnlyScaleAxisY()
        {
            var actualScaleDescriptor = GetAutoScaleYDescriptor(_lastAutoScaleYDescriptor);
            if (actualScaleDescriptor == null)
            {
                return;
            }

            var bIsLogarithmic = PrimaryAxisY.ScaleType == ScaleType.Logarithmic;
            var minRange = bIsLogarithmic ? actualScaleDescriptor.MinRangeForLogScale : actualScaleDescriptor.MinRangeForLinearScale;
            var maxRange = bIsLogarithmic ? actualScaleDescriptor.MaxRangeForLogScale : actualScaleDescriptor.MaxRangeForLinearScale;

            if (_growOnlyRangMin == null)
            {
                _growOnlyRangMin = minRange;
            }

            if (_growOnlyRangMax == null)
            {
                _growOnlyRangMax = maxRange;
            }

            if (_growOnlyRangMin.Value.EqualsToOneThousandth(minRange) &&
                _growOnlyRangMax.Value.EqualsToOneThousandth(maxRange))
            {
                return;
            }

            // The bounds only widen: a smaller minimum or larger maximum replaces the stored one,
            // never the reverse.
            if (_growOnlyRangMin > minRange)
            {
                _growOnlyRangMin = minRange;
            }

            if (_growOnlyRangMax < maxRange)
            {
                _growOnlyRangMax = maxRange;
            }

            ChartUtils.ExecuteOnUiThread(() => PrimaryAxisY.SetRangeByAutoScale(_growOnlyRangMin.Value, _growOnlyRangMax.Value));

            if (PrimaryAxisY != null)
            {
                UpdateLeftChartMargin();
            }
        }

        /// <summary>
        /// Waits until the Y axis has ticks, then unhooks itself, so the margin is updated once
        /// after the first such render.
        /// </summary>
        private void Lc_AfterRendering_UpdateLeftChartMargin(object sender, AfterRenderingEventArgs e)
        {
            if (PrimaryAxisY.GetMajorTicks().Any() == false)
            {
                return;
            }

            Lc.AfterRendering -= Lc_AfterRendering_UpdateLeftChartMargin;
            UpdateLeftChartMargin();
        }

        /// <summary>
        /// Removing before adding keeps one subscription however often this is queued.
        /// </summary>
        private void QueueLeftChartMarginUpdate()
        {
            Lc.AfterRendering -= Lc_AfterRendering_UpdateLeftChartMargin;
            Lc.AfterRendering += Lc_AfterRendering_UpdateLeftChartMargin;
        }

        /// <summary>
        /// Only the first Y range is checked; the zoom is cancelled if the new span is below the
        /// larger minimum width at the old minimum or maximum.
        /// </summary>
        private void ViewXY_BeforeZooming(object sender, BeforeZoomingXYEventArgs e)
        {
            if (e.YRanges.Any() == false)
            {
                return;
            }

            var info = e.YRanges.First();
            // Example: widths 0.001 and 0.01 give 0.01, so a zoom to 1.000..1.005, a span of
            // 0.005, is cancelled.
            var minWidth = Math.Max(PrimaryAxisY.GetMinRangeWidth(info.OldMin), PrimaryAxisY.GetMinRangeWidth(info.OldMax));

            if (info.NewMax - info.NewMin < minWidth)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Resuming restarts the refresh and turns rectangle zoom off, which also resets the
        /// ranges.
        /// </summary>
        private void DeactivatePause()
        {
            StartRefreshTrigger();
            RectangleZoomIsActive = false;
        }

        /// <summary>
        /// Applies the descriptor at once instead of waiting for the first tick; the timer is not
        /// started after disposal.
        /// </summary>
        private void ActivateAutoScaleX()
        {
            AutoScaleAxisX();
            if (_isDisposed == false)
            {
                _refreshTriggerAutoScaleX.Start();
            }
        }

        /// <summary>
        /// Forgetting the last descriptor makes the next activation apply again even if the
        /// descriptor is unchanged.
        /// </summary>
        private void DeactivateAutoScaleX()
        {
            if (_isDisposed == false)
            {
                _refreshTriggerAutoScaleX.Stop();
            }

            _lastAutoScaleXDescriptor = null;

            ResetAxisXRange();
        }

        /// <summary>
        /// Scales once immediately, then the Y timer repeats the pass.
        /// </summary>
        private void ActivateAutoScaleY()
        {
            AutoScaleAxisY();
            if (_isDisposed == false)
            {
                _refreshTriggerScaleY.Start();
            }
        }

        /// <summary>
        /// Runs a grow-only pass at once, then the shared Y timer continues it.
        /// </summary>
        private void ActivateGrowOnlyScaleY()
        {
            GrowOnlyScaleAxisY();
            if (_isDisposed == false)
            {
                _refreshTriggerScaleY.Start();
            }
        }

        /// <summary>
        /// Stopping the shared Y timer also ends grow-only ticks if both were on.
        /// </summary>
        private void DeactivateAutoScaleY()
        {
            if (_isDisposed == false)
            {
                _refreshTriggerScaleY.Stop();
            }

            _lastAutoScaleYDescriptor = null;

            ResetAxisYRange();
        }

        /// <summary>
        /// Zoom rectangles stay inside the graph, and a right-to-left drag does nothing.
        /// </summary>
        private void InitializeRectangleZoom()
        {
            ChartUtils.ExecuteOnUiThread(() => Lc.ViewXY.ZoomPanOptions.RectangleZoomLimitInsideGraph = true);

            ChartConfigurator.CustomizeRectangleZoom();

            ChartUtils.ExecuteOnUiThread(() => Lc.ViewXY.ZoomPanOptions.RightToLeftZoomAction = RightToLeftZoomActionXY.NoAction);
        }

        /// <summary>
        /// Callers pair this with EndLcUpdateOnUiThread around a batch of chart changes.
        /// </summary>
        private void BeginLcUpdateOnUiThread()
        {
            ChartUtils.ExecuteOnUiThread(() => Lc.BeginUpdate());
        }

        private void EndLcUpdateOnUiThread()
        {
            ChartUtils.ExecuteOnUiThread(() => Lc.EndUpdate());
        }

        /// <summary>
        /// Messages whose details mention pixel alignment or a timeout are ignored; all others are
        /// logged as warnings with description and details on separate lines.
        /// </summary>
        private static void Lc_ChartMessage(ChartMessageInfo info)
        {
            if (info.Details.Contains("pixel alignment") || info.Details.Contains("timeout"))
            {
                return;
            }

            Logger.Warning(info.InternalError, $"{info.Description}\n{info.Details}");
        }
    }
}
