/*
 * Provides the shared chart and slider helpers for switch additions, while subclasses supply the
 * parameter layout and the list of chart sources. Each chart source pairs a signal and a y-axis
 * range with a visibility condition built from the switch source state, plus a range selection or
 * temperature unit. Temperature sliders are always read from positions 12 and 13 of the switch's
 * window collection, which every subclass layout must respect. Slider titles reuse the same window
 * title constants that subclasses pass when creating parameters.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;
using BaseTypes = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Utils = Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;

public abstract class SwitchAdditionBase : ConductivityDeviceModelAdditionBase
{
    /// <summary>
    /// These titles label both the window parameters and the chart sliders, so renaming one changes
    /// both places.
    /// </summary>
    protected const string WindowMinTitle = "Window min";
    protected const string WindowMaxTitle = "Window max";
    protected const string HysteresisTitle = "Hysteresis";

    /// <summary>
    /// Called with one switch's source parameter and window collection; the indices each
    /// implementation reads must match the layout it built for that collection.
    /// </summary>
    public abstract IEnumerable<ConditionalChartSource> GetChartSourceDescriptions(
        BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection,
        bool slidersReadOnly);

    /// <summary>
    /// The Celsius and Fahrenheit variants differ only in unit and in the y-axis bounds taken from
    /// the device model; the matching temperature unit condition decides which one is visible.
    /// </summary>
    protected ConditionalChartSource GetCelsiusDescription(BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection, bool slidersReadOnly)
    {
        return GetTemperatureDescription(switchSourceParameter, switchParameterCollection, slidersReadOnly,
            Utils.Unit.Celsius,
            DeviceModel.YRangeMinCelsius, DeviceModel.YRangeMaxCelsius);
    }

    protected ConditionalChartSource GetFahrenheitDescription(BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection, bool slidersReadOnly)
    {
        return GetTemperatureDescription(switchSourceParameter, switchParameterCollection, slidersReadOnly,
            Utils.Unit.Fahrenheit,
            DeviceModel.YRangeMinFahrenheit, DeviceModel.YRangeMaxFahrenheit);
    }

    /// <summary>
    /// Builds a horizontal min/max slider pair bound to two numeric parameters. The sliders do not
    /// limit each other, and secondary sliders get their titles on the right and the secondary
    /// colour.
    /// </summary>
    protected ChartRangeSliderConfig GetChartRangeSliderConfig(BaseTypes.INumericParameter parameterLowerSlider,
        BaseTypes.INumericParameter parameterUpperSlider, bool isReadOnly, string titlePrefix = null,
        bool isInsideBandVisible = false,
        bool isOutsideBandVisible = false, bool isSecondarySlider = false)
    {
        var titlePosition = isSecondarySlider
            ? ChartSliderHorizontalTitleLocation.Right
            : ChartSliderHorizontalTitleLocation.Left;

        // A null prefix concatenates as an empty string, so temperature sliders are titled just
        // "Window min" and "Window max".
        var config = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            TitleLowerSlider = titlePrefix + WindowMinTitle,
            TitleUpperSlider = titlePrefix + WindowMaxTitle,
            LowerSliderTitleHorizontalLocation = titlePosition,
            UpperSliderTitleHorizontalLocation = titlePosition,
            ParameterLowerSlider = parameterLowerSlider,
            ParameterUpperSlider = parameterUpperSlider,
            IsBackgroundInsideFilled = isInsideBandVisible,
            IsBackgroundOutsideFilled = isOutsideBandVisible,
            IsLimitationByOtherSliderEnabled = false,
            Color = isSecondarySlider ? SignalColors.SliderSecondaryColor : SignalColors.SliderColor,
            IsReadOnly = isReadOnly,
        };
        return config;
    }

    /// <summary>
    /// Binds the temperature signal to the window min and max at positions 12 and 13 and shows it
    /// only when the switch source is Temperature and the device's temperature unit equals the
    /// requested unit.
    /// </summary>
    private ConditionalChartSource GetTemperatureDescription(BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection, bool slidersReadOnly, Utils.Unit unit,
        double yAxisMinRange, double yAxisMaxRange)
    {
        var sscMinParameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(12);
        var sscMaxParameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(13);

        var switchSourceCondition = new StateVisibilityCondition(switchSourceParameter,
            SscConductivitySourceParameterBase.ConductivityStates.Temperature);

        var unitCondition =
            new StateVisibilityCondition(DeviceModel.GetParameter<ITemperatureUnitParameter>(), unit);

        var visibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            switchSourceCondition, unitCondition);

        var sliderConfig = GetChartRangeSliderConfig(sscMinParameter, sscMaxParameter, slidersReadOnly,
            isInsideBandVisible: true);

        return new ConditionalChartSource(visibilityCondition)
        {
            AxisYMinRange = yAxisMinRange,
            AxisYMaxRange = yAxisMaxRange,
            AxisYUnit = unit,
            Signal = DeviceModel.GetSignal<ITemperatureSignal>(),
            RangeSliders = new[] { sliderConfig }
        };
    }

    protected ConditionalChartSource CreateConductivityChartSource(
        CombinedVisibilityCondition visibilityCondition,
        ChartRangeSliderConfig sliderConfig = null)
    {
        // A missing slider becomes an empty array rather than null, so RangeSliders is always set
        // to an array.
        return new ConditionalChartSource(visibilityCondition)
        {
            AxisYMinRange = DeviceModel.YRangeMinConductivity,
            AxisYMaxRange = DeviceModel.YRangeMaxConductivity,
            AxisYUnit = Utils.Unit.MicroSiemensPerCentimeter,
            Signal = DeviceModel.GetSignal<IConductivitySignal>(),
            RangeSliders = sliderConfig == null ? new ChartRangeSliderConfig[] { } : new[] { sliderConfig }
        };
    }

    /// <summary>
    /// Mirrors CreateConductivityChartSource for the concentration signal, using mg/kg and the
    /// device model's concentration y-axis bounds.
    /// </summary>
    protected ConditionalChartSource CreateConcentrationChartSource(
        CombinedVisibilityCondition visibilityCondition,
        ChartRangeSliderConfig sliderConfig = null)
    {
        return new ConditionalChartSource(visibilityCondition)
        {
            AxisYMinRange = DeviceModel.YRangeMinConcentration,
            AxisYMaxRange = DeviceModel.YRangeMaxConcentration,
            AxisYUnit = Utils.Unit.MilligramPerKilogram,
            Signal = DeviceModel.GetSignal<IConcentrationSignal>(),
            RangeSliders = sliderConfig == null ? new ChartRangeSliderConfig[] { } : new[] { sliderConfig }
        };
    }
}
