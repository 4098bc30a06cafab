/*
 * Static helpers for chart view models: creating the chart control and disposing items on the UI
 * thread, linking pause state and X-axis range between two charts, keeping the Y-axis widths of a
 * group of charts in step, and building switch-point sliders from device parameters. UI-thread
 * work goes through ExecuteOnUiThread, which logs and swallows exceptions, so failures show only
 * as warnings and as null or unchanged results. SetChartSliderToChart clears the chart's sliders
 * first, then lets the switch-mode parameter's state decide which slider set is visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using ElvaRo.WPF.Charting;
using MoreLinq;
using Stateless;
using StateVisibilityCondition = Ralrarex.Visuals.SensorPlugin.VisibilityConditions.StateVisibilityCondition;
using SscSwitchModeParameterBase = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.SscSwitchModeParameterBase;

namespace Ralrarex.Visuals.ChartArea
{
    public static class ChartUtils
    {
        private static readonly ILogger Logger = Common.Logging.Logger.Create(nameof(ChartUtils));

        /// <summary>
        /// Builds the chart control on the UI thread with WPF image fallback enabled and returns
        /// the captured local afterwards; if construction throws, the exception is only logged and
        /// null is returned.
        /// </summary>
        public static LanneRen InitializeLanneRen()
        {
            LanneRen chart = null;

            ExecuteOnUiThread(() =>
            {
                chart = new LanneRen
                {
                    Options =
                    {
                        FallbackWpfImagePresentation = true
                    }
                };
            });

            return chart;
        }

        /// <summary>
        /// Empties the list from the back, removing each item before disposing it on the UI thread,
        /// so the list still shrinks when a Dispose throws and the loop always ends. For [a, b, c]
        /// the dispose order is c, b, a. A null list is ignored, and null entries are removed
        /// without a Dispose call.
        /// </summary>
        public static void DisposeAllAndClear<T>(this List<T> list) where T : class, IDisposable
        {
            if(list is null) return;

            while(list.Count > 0)
            {
                var lastIndex = list.Count - 1;
                var item = list[lastIndex];

                list.RemoveAt(lastIndex);

                ExecuteOnUiThread(() => item?.Dispose());
            }
        }

        /// <summary>
        /// Catches every exception from the dispatched action and logs a warning that names the
        /// delegate's method when the action is not null; nothing is rethrown, so callers cannot
        /// tell whether the action ran.
        /// </summary>
        public static void ExecuteOnUiThread(Action action)
        {
            try
            {
                Execute.OnUIThread(action);
            }
            catch(Exception e)
            {
                if(action != null)
                {
                    Logger.Warning(e, $"Crashed while executing {action.Method} on UI-Thread: {e.Message}");
                }
                else
                {
                    Logger.Warning(e, "Crashed while executing on UI-Thread: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Applies the same binding once with each chart as the first argument, for every selected
        /// flag; by default these are the pause state and the X-axis maximum range.
        /// </summary>
        public static void BindFunctionOfTimeControlsReciprocal(this IHaveTimeControls firstChartWithTimeControls,
                                                                IHaveTimeControls secondChartWithTimeControls,
                                                                TimeControls timeControlsToBind =
                                                                    TimeControls.IsPaused | TimeControls.XAxisMaxRange)
        {
            BindTimeControlsFromFirstToSecond(firstChartWithTimeControls, secondChartWithTimeControls, timeControlsToBind);
            BindTimeControlsFromFirstToSecond(secondChartWithTimeControls, firstChartWithTimeControls, timeControlsToBind);
        }

        public static void EnableLeftChartMarginSyncing(
            IEnumerable<IHaveSyncableAxisYWidth> chartViewModels)
        {
            // Null entries are dropped and the input is materialized once, so it is enumerated a
            // single time and every Except below works on the same instances.
            var chartsWithMarginSyncing = chartViewModels.Where(x => x != null).ToArray();

            foreach(var chartViewModel in chartsWithMarginSyncing)
            {
                // Except uses equality and yields distinct elements, so a chart listed twice is
                // left out of its own peer list and duplicate peers collapse to one. With charts
                // A, B and C, A's peers are B and C, giving six bindings across the group.
                var chartsWithMarginSyncingWithoutCurrent = chartsWithMarginSyncing.Except(new[] { chartViewModel }).ToArray();

                // Whenever a peer's RequiredAxisYWidth changes, the current chart's
                // UpdateRequestedAxisYWidth is invoked with x.ToEnumerable() as its argument.
                chartsWithMarginSyncingWithoutCurrent.ForEach(x =>
                                                                  chartViewModel.BindMethodToProperty(
                                                                      nameof(chartViewModel.UpdateRequestedAxisYWidth),
                                                                      x,
                                                                      nameof(x.RequiredAxisYWidth),
                                                                      x.ToEnumerable()
                                                                  )
                );

                // The initial call passes all peers at once, so the requested width is set before
                // any peer property changes.
                chartViewModel.UpdateRequestedAxisYWidth(chartsWithMarginSyncingWithoutCurrent);
            }
        }

        /// <summary>
        /// A single slider is always added for set point 1; range sliders are added only when both
        /// setPoint2Parameter and switchModeParameter are given. polarityParameter is dereferenced
        /// without a null check, so it is required even when only the single slider is wanted.
        /// </summary>
        public static void SetChartSliderToChart(this IChartViewModel chart,
                                                 ILongParameter setPoint1Parameter, ILongParameter setPoint2Parameter, ILongParameter switchModeParameter, ILongParameter polarityParameter,
                                                 bool withTwoPointMode = true,
                                                 string lowerSliderTitle = "", string upperSliderTitle = "", bool readOnly = true,
                                                 bool horizontal = true
        )
        {
            // Clearing first makes repeated calls replace the existing sliders instead of adding
            // to them.
            chart.ClearRangeSliders();
            chart.ClearSliders();

            var setPoint1Parameters = setPoint1Parameter;

            // Without a switch-mode parameter the slider gets no visibility condition; otherwise
            // it is shown only in the Window state.
            var slider = new ChartSliderConfig
                         {
                             Orientation = horizontal ? SliderOrientation.Horizontal : SliderOrientation.Vertical,
                             Title = "Switch point",
                             Parameter = setPoint1Parameters,
                             VisibilityCondition = switchModeParameter == null ? null : new StateVisibilityCondition(switchModeParameter, SscSwitchModeParameterBase.States.Window),
                             IsReadOnly = readOnly
                         };

            var addedSlider = chart.AddSlider(slider);

            // The band pairing depends on the polarity states the device offers: if any enumerated
            // state has the PositiveStdDef flag, the bands map to PositiveStdDef and NormallyOn,
            // otherwise to NormallyOff and NegativeStdDef.
            if(polarityParameter.EnumDeviceStates().Any(x => x.Flag.Equals(PolarityParameterBase.States.PositiveStdDef)))
            {
                addedSlider.BindLowerUpperBandVisibilityToParameter(polarityParameter, PolarityParameterBase.States.PositiveStdDef,
                                                                    PolarityParameterBase.States.NormallyOn);
            }
            else
            {
                addedSlider.BindLowerUpperBandVisibilityToParameter(polarityParameter, PolarityParameterBase.States.NormallyOff,
                                                                    PolarityParameterBase.States.NegativeStdDef);
            }

            // Without a second set point or a switch mode, only the single slider remains.
            if(setPoint2Parameter is null || switchModeParameter is null)
                return;

            // The defaults apply only when the lower title is empty and replace the upper title
            // too, even if one was passed.
            if(withTwoPointMode && string.IsNullOrEmpty(lowerSliderTitle))
            {
                lowerSliderTitle = "Switch point 2";
                upperSliderTitle = "Switch point 1";
            }

            var setPoint2Parameters = setPoint2Parameter;

            // Lower takes set point 2 and upper takes set point 1; this slider is shown only in
            // the WindowHysteresis state.
            var rangeSlider = new ChartRangeSliderConfig
                              {
                                  Orientation = horizontal ? SliderOrientation.Horizontal : SliderOrientation.Vertical,
                                  TitleLowerSlider = lowerSliderTitle,
                                  TitleUpperSlider = upperSliderTitle,
                                  ParameterLowerSlider = setPoint2Parameters,
                                  ParameterUpperSlider = setPoint1Parameters,
                                  VisibilityCondition = new StateVisibilityCondition(switchModeParameter, SscSwitchModeParameterBase.States.WindowHysteresis),
                                  IsLimitationByOtherSliderEnabled = false,
                                  IsReadOnly = readOnly
                              };

            // The two-point range slider is added before the hysteresis one, with the same
            // parameters and titles but the TwoPoint visibility state.
            if(withTwoPointMode)
            {
                AddSliderForTwoPointMode(chart, setPoint2Parameters, setPoint1Parameters, switchModeParameter,
                                         lowerSliderTitle, upperSliderTitle, readOnly);
            }

            var addedRangeSlider = chart.AddRangeSlider(rangeSlider);

            // Same polarity test as above, applied to the inner and outer bands of the range
            // slider.
            if(polarityParameter.EnumDeviceStates().Any(x => x.Flag.Equals(PolarityParameterBase.States.PositiveStdDef)))
            {
                addedRangeSlider.BindInnerOuterBandVisibilityToParameter(polarityParameter,
                                                                         PolarityParameterBase.States.PositiveStdDef,
                                                                         PolarityParameterBase.States.NormallyOn);
            }
            else
            {
                addedRangeSlider.BindInnerOuterBandVisibilityToParameter(polarityParameter, PolarityParameterBase.States.NormallyOff,
                                                                         PolarityParameterBase.States.NegativeStdDef);
            }
        }

        /// <summary>
        /// XAxisMaxRange binds both the code-set and the user-set maximum range of the X-axis
        /// labels; IsPaused binds the toolbar pause state. Null is passed as the last
        /// BindProperties argument in each call.
        /// </summary>
        private static void BindTimeControlsFromFirstToSecond(IHaveTimeControls firstChartWithTimeControls,
                                                              IHaveTimeControls secondChartWithTimeControls,
                                                              TimeControls timeControlsToBind)
        {
            var firstChartAreaVm = firstChartWithTimeControls.ChartToolbarVm;
            var secondChartAreaVm = secondChartWithTimeControls.ChartToolbarVm;
            var firstAxisXLabelVm = firstChartWithTimeControls.AxisXLabelVm;
            var secondAxisXLabelVm = secondChartWithTimeControls.AxisXLabelVm;

            if(timeControlsToBind.HasFlag(TimeControls.XAxisMaxRange))
            {
                firstAxisXLabelVm.BindProperties(nameof(firstAxisXLabelVm.MaxRangeByCode), secondAxisXLabelVm,
                                                 nameof(secondAxisXLabelVm.MaxRangeByCode), null);
                firstAxisXLabelVm.BindProperties(nameof(firstAxisXLabelVm.MaxRangeByUser), secondAxisXLabelVm,
                                                 nameof(secondAxisXLabelVm.MaxRangeByUser), null);
            }

            if(timeControlsToBind.HasFlag(TimeControls.IsPaused))
            {
                firstChartAreaVm.BindProperties(nameof(firstChartAreaVm.IsPaused), secondChartAreaVm,
                                                nameof(secondChartAreaVm.IsPaused), null);
            }
        }

        /// <summary>
        /// Orientation is fixed to horizontal here rather than taken from SetChartSliderToChart's
        /// horizontal argument.
        /// </summary>
        private static void AddSliderForTwoPointMode(IChartViewModel chart, ILongParameter parameterLowerSlider,
                                                     ILongParameter parameterUpperSlider, ILongParameter switchModeParameter,
                                                     string lowerSliderTitle = "",
                                                     string upperSliderTitle = "", bool readOnly = true)
        {
            var visibilityCondition = new StateVisibilityCondition(switchModeParameter, SscSwitchModeParameterBase.States.TwoPoint
            );

            var rangeSlider = new ChartRangeSliderConfig
                              {
                                  Orientation = SliderOrientation.Horizontal,
                                  TitleLowerSlider = lowerSliderTitle,
                                  TitleUpperSlider = upperSliderTitle,
                                  ParameterLowerSlider = parameterLowerSlider,
                                  ParameterUpperSlider = parameterUpperSlider,
                                  VisibilityCondition = visibilityCondition,
                                  IsLimitationByOtherSliderEnabled = false,
                                  IsReadOnly = readOnly
                              };

            chart.AddRangeSlider(rangeSlider);
        }
    }
}
