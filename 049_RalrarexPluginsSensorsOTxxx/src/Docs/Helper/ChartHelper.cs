/*
 * Builds the set-point sliders for switching-signal charts. Each method adds a two-handle range
 * slider and a single slider to the target chart area. Both sliders depend on the switch-mode
 * parameter, so only the one that matches the current mode is shown. The lower set-point parameter
 * drives both sliders. After each slider is added, its band visibility is bound to the polarity
 * parameter's Active and ActiveReverse states; this is why every Add call's return value is
 * chained.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Helper
{
    public class ChartHelper
    {
        /// <summary>
        /// Count-chart variant with no null checks: both set-point parameters must be non-null,
        /// because their Title is read when the range config is built. When isMonitoringDoc is
        /// true, both sliders are read-only.
        /// </summary>
        public static void AddSscCountChartSlider(ISscSwitchModeParameter switchModeParameter, ISscSetPointParameter parameterLowerSlider, ISscSetPointParameter parameterUpperSlider, IPolarityParameter polarityParameter, IBarOverTimeChartAreaViewModel target, bool isMonitoringDoc)
        {
            // Both window modes show the range slider, and the single slider further down appears
            // only in Disabled mode. Because these state sets don't overlap, the two sliders are
            // never visible at the same time.
            List<Enum> list = new List<Enum>
            {
                SscSwitchModeParameterBase.States.Window,
                SscSwitchModeParameterBase.States.WindowModeEnhanced,
            };
            var rangeSliderVisibilityCondition = new StateVisibilityCondition(switchModeParameter, list);
            var visibilityCondition = new StateVisibilityCondition(switchModeParameter, SscSwitchModeParameterBase.States.Disabled);

            // Here the lower and upper handles limit each other and the area between them is
            // filled, unlike in the distance chart.
            var chartSliderSscRangeCount = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                TitleLowerSlider = parameterLowerSlider.Title,
                TitleUpperSlider = parameterUpperSlider.Title,
                ParameterLowerSlider = parameterLowerSlider,
                ParameterUpperSlider = parameterUpperSlider,
                VisibilityCondition = rangeSliderVisibilityCondition,
                IsLimitationByOtherSliderEnabled = true,
                IsReadOnly = isMonitoringDoc,
                IsBackgroundInsideFilled = true
            };

            // The Active and ActiveReverse states of the polarity parameter decide which of the
            // inner and outer bands the returned range slider shows.
            target.AddRangeSlider(chartSliderSscRangeCount, true).BindInnerOuterBandVisibilityToParameter(polarityParameter, 
                                PolarityParameterBase.States.Active, PolarityParameterBase.States.ActiveReverse);

            // The single switch-point slider reuses the lower set-point parameter, so in Disabled
            // mode it edits the same value as the range slider's lower handle.
            var chartSliderSscSingleCount = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = parameterLowerSlider,
                VisibilityCondition = visibilityCondition,
                IsReadOnly = isMonitoringDoc,
                IsBackgroundLowerFilled = true,
            };

            // Unlike the range slider, the single slider binds its lower and upper bands, not
            // inner and outer ones, to the same two polarity states.
            target.AddSlider(chartSliderSscSingleCount)
                .BindLowerUpperBandVisibilityToParameter(polarityParameter, 
                PolarityParameterBase.States.Active,
                PolarityParameterBase.States.ActiveReverse);
        }

        /// <summary>
        /// Distance-chart variant that allows missing parameters: the range slider needs both set
        /// points, while the single slider needs only the lower one. If the lower parameter is
        /// null, no slider is added.
        /// </summary>
        public static void AddDistanceChartSlider(ISscSwitchModeParameter switchModeParameter, ISscSetPointParameter parameterLowerSlider, 
            ISscSetPointParameter parameterUpperSlider, IPolarityParameter polarityParameter, ILineOverTimeChartAreaViewModel target, bool isReadOnly)
        {
            List<Enum> list = new List<Enum>
            {
                SscSwitchModeParameterBase.States.Window,
                SscSwitchModeParameterBase.States.WindowModeEnhanced,
            };
            var rangeSliderVisibilityCondition = new StateVisibilityCondition(switchModeParameter, list);
            var visibilityCondition = new StateVisibilityCondition(switchModeParameter, SscSwitchModeParameterBase.States.Disabled);

            // For example, if the upper parameter is null, only the single switch-point slider is
            // added.
            if (parameterLowerSlider != null && parameterUpperSlider != null)
            {
                // The handles don't limit each other and no background fill is set, unlike in the
                // count chart.
                var chartSliderSscRangeDistance = new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    TitleLowerSlider = parameterLowerSlider.Title,
                    TitleUpperSlider = parameterUpperSlider.Title,
                    ParameterLowerSlider = parameterLowerSlider,
                    ParameterUpperSlider = parameterUpperSlider,
                    VisibilityCondition = rangeSliderVisibilityCondition,
                    IsLimitationByOtherSliderEnabled = false,
                    IsReadOnly = isReadOnly
                };

                target.AddRangeSlider(chartSliderSscRangeDistance, true).BindInnerOuterBandVisibilityToParameter(polarityParameter,
                 PolarityParameterBase.States.Active, PolarityParameterBase.States.ActiveReverse);
            }

            if (parameterLowerSlider != null)
            {
                var _chartSliderSscSingleDistance = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    Title = "Switch point",
                    Parameter = parameterLowerSlider,
                    VisibilityCondition = visibilityCondition,
                    IsReadOnly = isReadOnly,
                };

                target.AddSlider(_chartSliderSscSingleDistance).
                    BindLowerUpperBandVisibilityToParameter(polarityParameter, 
                    PolarityParameterBase.States.Active,
                    PolarityParameterBase.States.ActiveReverse);
            }
        }
    }
}
