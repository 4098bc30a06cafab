/*
 * Base view model for charts whose X axis scrolls with time. A timer built by the injected factory
 * fires every RefreshTimeMs, and each tick updates the graph collection and then moves a chained
 * scrolling X axis to the tick's signal time, on the UI thread. The scrolling axis is created in
 * InitializeAxes, and sliders, range changes, scrolling and Y auto-scaling all use it after that.
 * Pausing records the moment of pause, so ResetView redraws at that time rather than now.
 * Subclasses add graphs to ValueOverTimeGraphs and may change RefreshTimeMs; Dispose unhooks the
 * timer and graph events first, then releases the graphs and the axis on the UI thread.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Configuration;
using ElvaRo.WPF.Charting.Axes;
using static Ralrarex.Common.Utils.NumberFormatExtensions;
using Color = System.Windows.Media.Color;

namespace Ralrarex.Visuals.ChartArea.Charts
{
	public abstract class OverTimeChartViewModelBase : ChartViewModelBase, IOverTimeChartViewModel
	{
		private static readonly ILogger Logger = Logger<OverTimeChartViewModelBase>.Create();

		/// <summary>
		/// Created once in the constructor, and its Elapsed handler drives every periodic redraw.
		/// </summary>
		private readonly ITimer _refreshTrigger;

		private bool _isDisposed;

		private double _refreshTimeMs = 100;

		/// <summary>
		/// Set by ActivatePause and read by ResetView while paused, so the immediate redraw scrolls
		/// to the pause moment instead of the current time.
		/// </summary>
		private System.DateTime _timeAtWhichWasPaused;

		/// <summary>
		/// Chained X axis added in InitializeAxes; it scrolls with time while PrimaryAxisX keeps
		/// the configured range. It is null until then, which ScrollTo checks.
		/// </summary>
		protected AxisX ScrollingAxisX;

		protected ValueOverTimeGraphs ValueOverTimeGraphs = new ValueOverTimeGraphs();

		protected OverTimeChartViewModelBase(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig,
			ChartSetting chartSetting, IResourceManager resourceManager, System.Func<double, ITimer> timerFactory) : base(
			xAxisConfig, yAxisConfig, chartSetting, resourceManager)
		{
			// The timer is built with the field default of 100 ms, because a subclass constructor
			// can only set RefreshTimeMs after this constructor has run.
			_refreshTrigger = timerFactory.Invoke(RefreshTimeMs);
			_refreshTrigger.Elapsed += RefreshTriggerOnElapsed;
			ValueOverTimeGraphs.PropertyChanged += ValueOverTimeGraphs_PropertyChanged;
		}

		/// <summary>
		/// True when the slowest graph samples less often than every 200 ms: an interval of 250 ms
		/// gives true, and exactly 200 ms gives false. The view is told of changes through
		/// ValueOverTimeGraphs_PropertyChanged.
		/// </summary>
		public bool HasReducedSamplingRate => ValueOverTimeGraphs.LongestSamplingInterval.TotalMilliseconds > 200;

		/// <summary>
		///     Interval in ms at which the chart is refreshed
		/// </summary>
		protected double RefreshTimeMs
		{
			get => _refreshTimeMs;
			set
			{
				_refreshTimeMs = value;
				// Pushes the new interval to the existing timer, so a later change takes effect
				// without recreating it.
				_refreshTrigger.IntervalMs = _refreshTimeMs;
			}
		}

		/// <summary>
		///     Removes all pending data from graphs
		/// </summary>
		public virtual void ResetData()
		{
			ValueOverTimeGraphs.ResetData();
		}

		public override System.Collections.Generic.IEnumerable<IChartData> GetDataForStoring()
		{
			var charData = base.GetDataForStoring().ToList();
			charData.OfType<ChartLineData>().Apply(chartLineData =>
			{
				chartLineData.OrderByDescending(point => point.X);
			});
			return charData;
		}

		public void ClearGraphs()
		{
			ValueOverTimeGraphs.Clear();
		}

        /// <summary>
        /// Horizontal sliders are bound to the scrolling axis so they move with time; vertical
        /// sliders pass to the base unchanged.
        /// </summary>
        public override ChartSlider<T> AddSlider<T>(ChartSliderConfig chartSliderConfig, IValueHandler<T> valueHandler)
        {
            if (chartSliderConfig.Orientation == SliderOrientation.Horizontal)
            {
                chartSliderConfig.AssignedScrollingAxisX = ScrollingAxisX;
            }
            return base.AddSlider<T>(chartSliderConfig, valueHandler);
        }

        public override ChartRangeSlider<T> AddRangeSlider<T>(ChartRangeSliderConfig chartRangeSliderConfig, IValueHandler<T> lowerValueHandler, IValueHandler<T> upperValueHandler, bool selfLimiting = true)
        {
            if (chartRangeSliderConfig.Orientation == SliderOrientation.Horizontal)
            {
                chartRangeSliderConfig.AssignedScrollingAxisX = ScrollingAxisX;
            }
            return base.AddRangeSlider<T>(chartRangeSliderConfig, lowerValueHandler, upperValueHandler, selfLimiting);
        }

        public override void ResetView()
		{
			base.ResetView();

			// Refresh UI immediately (to avoid waiting for the trigger to refresh the UI).
			OnRefreshGraphsUi(IsPaused ? _timeAtWhichWasPaused : System.DateTime.Now);
		}

		/// <summary>
		/// Guarded by _isDisposed, so a second call returns at once. The timer is stopped and
		/// unhooked before it is disposed, so no tick reaches the graphs being released; the graphs
		/// and the axis are then released on the UI thread, where the refresh work also runs.
		/// </summary>
		public override void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;

			ValueOverTimeGraphs.PropertyChanged -= ValueOverTimeGraphs_PropertyChanged;

			_refreshTrigger.Stop();
			_refreshTrigger.Elapsed -= RefreshTriggerOnElapsed;
			_refreshTrigger.Dispose();

			ChartUtils.ExecuteOnUiThread(() =>
			{
				ValueOverTimeGraphs?.Dispose();
				ValueOverTimeGraphs = null;

				ScrollingAxisX.Dispose();
			});

			base.Dispose();
		}

		public override void SetAxisXRangeByCode(double xRangeMin, double xRangeMax)
		{
			ChartUtils.ExecuteOnUiThread(() =>
			{
				Lc.BeginUpdate();
				base.SetAxisXRangeByCode(xRangeMin, xRangeMax);
				// If SettingSyncHelper is null, the expression becomes null and ?? true lets the
				// scrolling axis follow. Otherwise the range set by code applies to the scrolling
				// axis only while the user has not changed the maximum range.
				if (!SettingSyncHelper?.AxisXMaxRangeWasModifiedByUser ?? true)
				{
					ScrollingAxisX.SetRange(xRangeMin, xRangeMax);
				}
				Lc.EndUpdate();
			});
		}

		public override void ResetAxisXRange()
		{
			ChartUtils.ExecuteOnUiThread(() =>
			{
				Lc.BeginUpdate();
				base.ResetAxisXRange();
				// Both axes return to the range configured by code, discarding any user maximum.
				ScrollingAxisX.SetRange(AxisXRanges.ConfiguredMinimumByCode, AxisXRanges.ActiveConfiguredMaximum);
				Lc.EndUpdate();
			});
		}

		/// <summary>
		/// Does nothing while paused, so resuming must call this again. Value tooltips are switched
		/// off while the chart scrolls and back on in StopRefreshTrigger.
		/// </summary>
		public override void StartRefreshTrigger()
		{
			if (_isDisposed)
			{
				Logger.Debug("Tried to start trigger for disposed object.");
				return;
			}

			if (IsPaused)
			{
				return;
			}

			_refreshTrigger.Start();
			ValueOverTimeGraphs?.DisableValueTooltips();
		}

		public override void StopRefreshTrigger()
		{
			if(_isDisposed)
			{
				Logger.Debug("Tried to stop trigger for disposed object.");
				return;
			}

			_refreshTrigger.Stop();
			ValueOverTimeGraphs?.EnableValueTooltips();
		}

		public override void SetAxisXMaxRangeByUser(double? xRangeMax)
		{
			ChartUtils.ExecuteOnUiThread(() =>
			{
				Lc.BeginUpdate();
				base.SetAxisXMaxRangeByUser(xRangeMax);
				// A null maximum falls back to the maximum configured by code for the scrolling
				// axis.
				ScrollingAxisX.SetRange(AxisXRanges.ConfiguredMinimumByCode, xRangeMax ?? AxisXRanges.ConfiguredMaximumByCode);
				Lc.EndUpdate();
			});
		}

		protected override System.Collections.Generic.IEnumerable<IChartData> GetData()
		{
			return ValueOverTimeGraphs.GetData();
		}

		/// <summary>
		/// Returns null once disposed or when the graphs report no values. Otherwise the range is
		/// the visible Y minimum and maximum, with a step of ten times the smallest change the Y
		/// number format can display.
		/// </summary>
		protected override AutoScaleDescriptor GetAutoScaleYDescriptor(AutoScaleDescriptor lastAutoScaleDescriptor)
		{
			if (_isDisposed)
			{
				return null;
			}

			var minimumAndMaximum = GetCurrentYMinMaxFromLineGraphs();
			if (minimumAndMaximum != null)
			{
				return new AutoScaleDescriptor(
					minimumAndMaximum.Item1,
					minimumAndMaximum.Item2,
					x => NumberFormatAxisY.GetSmallestDisplayableValueChange(x) * 10,
					10);
			}

			return null;
		}

		/// <summary>
		///     Refresh all graphs and their pinned legends, called by the refresh trigger.
		///     Inheriting classes should extend this method to refresh pinned legends.
		/// </summary>
		protected virtual void RefreshGraphs()
		{
			ValueOverTimeGraphs?.Update();
		}

		/// <summary>
		/// Both window bounds are measured back from the scroll position. With a scroll position of
		/// 100, a minimum of 0 and a maximum of 60, the values are 100 and 40, and GetYMinMax
		/// receives (40, 100).
		/// </summary>
		protected System.Tuple<double, double> GetCurrentYMinMaxFromLineGraphs()
		{
			var displayedMinimumX = ScrollingAxisX.ScrollPosition - PrimaryAxisX.Minimum;
			var displayedMaximumX = ScrollingAxisX.ScrollPosition - PrimaryAxisX.Maximum;

			var yMinMax = ValueOverTimeGraphs.GetYMinMax(displayedMaximumX, displayedMinimumX);
			return yMinMax;
		}

		protected override void ActivatePause()
		{
			_timeAtWhichWasPaused = System.DateTime.Now;
			base.ActivatePause();
		}

		protected override void InitializeAxes()
		{
			ChartUtils.ExecuteOnUiThread(() =>
			{
				Lc.BeginUpdate();
				base.InitializeAxes();
				// Added in the same update as the base axes; CustomizeAxes relies on it being set.
				ScrollingAxisX = Lc.ViewXY.XAxes.AddChained(new AxisX());
				Lc.EndUpdate();
			});
		}

		protected override void CustomizeAxes()
		{
			ChartUtils.ExecuteOnUiThread(() =>
			{
				Lc.BeginUpdate();
				ChartConfigurator.CustomizeAsTimeFormattedAxis(PrimaryAxisX);
				ChartConfigurator.CustomizeAsStaticAxis(PrimaryAxisY);
				ChartConfigurator.CustomizeAsScrollingAxis(ScrollingAxisX, false);
				UpdateLeftChartMargin();
				Lc.EndUpdate();
			});
		}

		private void RefreshTriggerOnElapsed(object sender, ElapsedEventArgs e)
		{
			// Do not allow _refreshTrigger.Elapsed to execute OnRefreshGraphsUi, if the previous execution has not yet been handled.
			// This might run OnRefreshGraphsUi in parallel, which results in exceptions.
			// Instead, wait until known changes are completed.
			try
			{
				_refreshTrigger.Elapsed -= RefreshTriggerOnElapsed;
				OnRefreshGraphsUi(e.SignalTime);
			}
			finally
			{
				// Re-subscribed in finally, so an exception during one refresh does not stop later
				// ticks from being handled.
				_refreshTrigger.Elapsed += RefreshTriggerOnElapsed;
			}
		}

		private void ValueOverTimeGraphs_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Tell the view whether the sampling rate is reduced when the longest sampling interval changes
			if(e.PropertyName == nameof(ValueOverTimeGraphs.LongestSamplingInterval))
			{
				NotifyOfPropertyChange(nameof(HasReducedSamplingRate));
			}
		}

		/// <summary>
		///     Refresh all values which need to be shown in the UI now.
		///     Refreshing scrolling value chart relies on the current timestamp.
		/// </summary>
		/// <param name="actualDateTime">Signal time, current time or previously recorded time to which chart should scroll to.</param>
		private void OnRefreshGraphsUi(System.DateTime actualDateTime)
		{
			ChartUtils.ExecuteOnUiThread(() =>
			{
				// A tick that arrives while Lc is null is skipped entirely.
				if (Lc == null)
				{
					return;
				}
				
				Lc.BeginUpdate();
				// Graphs are updated first and the axis scrolled second, both inside one
				// BeginUpdate/EndUpdate pair.
				RefreshGraphs();
				ScrollTo(actualDateTime);
				Lc.EndUpdate();
			});
		}

		private void ScrollTo(System.DateTime actualDateTime)
		{
			if (ScrollingAxisX == null)
				return;

			// Converts the given time into the axis's own value scale before assigning it as the
			// scroll position.
			ScrollingAxisX.ScrollPosition = ScrollingAxisX.DateTimeToAxisValue(actualDateTime);
		}
	}
}
