/*
 * Places set-point sliders for the first switching signal channel onto a line-over-time chart
 * area. Each method reads set-point, switch-mode and, for intensity, polarity parameters from the
 * device model. It turns switch-mode states into visibility conditions and registers horizontal
 * slider configs on the target, so which slider shows follows the switch mode. isReadOnly is
 * passed unchanged to every slider created.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Helper;

public class ChartHelper {

    public static void AddIntensityChartSlider(
        IDeviceModel deviceModel, 
        ILineOverTimeChartAreaViewModel target,
        bool isReadOnly)
    {
        var switchPointAParameter = deviceModel.GetParameter<Ssc1SetPoint1Parameter>();
        // The single set-point slider is shown according to the switch mode parameter being in the
        // SinglePoint state.
        var switchModeStateVisibilityCondition =
            new StateVisibilityCondition(
                deviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                SscSwitchModeParameterBase.States.SinglePoint);

        var chartSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = switchPointAParameter.Title,
            Parameter = switchPointAParameter,
            IsBackgroundLowerFilled = true,
            IsReadOnly = isReadOnly,
            VisibilityCondition = switchModeStateVisibilityCondition
        };

        // AddSlider returns the created slider, whose lower and upper band visibility is then
        // bound to the polarity parameter, with HighActive and LowActive as the two driving
        // states.
        target.AddSlider(chartSliderConfig)
            .BindLowerUpperBandVisibilityToParameter(
                deviceModel.GetParameter<Ssc1PolarityParameter>(), 
                PolarityParameterBase.States.HighActive,
                PolarityParameterBase.States.LowActive);
    }

    public static void AddAttenuationChartSlider(
        IDeviceModel deviceModel,
        ILineOverTimeChartAreaViewModel target,
        bool isReadOnly)
    {
        var switchPointAParameter = deviceModel.GetParameter<Ssc1SetPoint1Parameter>();
        var switchPointBParameter = deviceModel.GetParameter<Ssc1SetPoint2Parameter>();
        // Window and TwoPoint share one condition because both use set points 1 and 2 as a pair;
        // SinglePoint gets its own condition, so the two never match the same state.
        var switchModeStateVisibilityCondition =
            new StateVisibilityCondition(
                deviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                new List<Enum>
                {
                    SscSwitchModeParameterBase.States.Window, 
                    SscSwitchModeParameterBase.States.TwoPoint
                });
        var switchModeSinglePointVisibilityCondition =
            new StateVisibilityCondition(
                deviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                SscSwitchModeParameterBase.States.SinglePoint);

        // The range slider covers set points 1 and 2, with limitation by the other slider turned
        // off and no title set.
        var chartRangeSliderConfig = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            ParameterLowerSlider = switchPointAParameter,
            ParameterUpperSlider = switchPointBParameter,
            VisibilityCondition = switchModeStateVisibilityCondition,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = isReadOnly
        };
        target.AddRangeSlider(chartRangeSliderConfig);
        
        // This slider is also bound to set point 1, so SinglePoint edits the same parameter as the
        // range slider's lower handle, under a fixed title rather than the parameter's Title.
        var chartSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point",
            Parameter = switchPointAParameter,
            VisibilityCondition = switchModeSinglePointVisibilityCondition,
            IsReadOnly = isReadOnly
        };
        target.AddSlider(chartSliderConfig);
    }
}
