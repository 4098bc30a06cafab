/*
 * Declares the switch parameters and window limits for two switch outputs of a conductivity
 * device, and builds the chart sources that show those limits as sliders. AttachParameters
 * registers each switch's source, function, logic, alarm behaviour and damping time.
 * AttachParameterCollections builds one 15-entry window collection per switch.
 * GetChartSourceDescriptions later reads those collections back by fixed position, so the order of
 * entries in AddSscWindowParameters and the indices used by the getters here and in
 * SwitchAdditionBase must stay in step. The result is eight chart sources: three for conductivity,
 * three for concentration, and one each for Celsius and Fahrenheit.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;
using BaseTypes = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Utils = Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;

public class PACxxSwitchAddition : SwitchAdditionBase
{
    public override void AttachParameters()
    {
        // Parameters for the first switch output; the block below mirrors it for the second, and
        // the two lists should be kept identical apart from the Ssc1/Ssc2 type.
        DeviceModel.AttachParameter<Ssc1SourceParameter>();
        DeviceModel.AttachParameter<Ssc1OutputFunctionParameter>();
        DeviceModel.AttachParameter<Ssc1LogicParameter>();
        DeviceModel.AttachParameter<Ssc1OutputAlarmBehaviorParameter>();
        // Both damping time parameters get the same WithPacDampingTimeSettings adjustment, so a
        // change to that extension affects both switches alike.
        DeviceModel.AttachParameter<Ssc1DampingTimeParameter>().WithPacDampingTimeSettings();

        DeviceModel.AttachParameter<Ssc2SourceParameter>();
        DeviceModel.AttachParameter<Ssc2OutputFunctionParameter>();
        DeviceModel.AttachParameter<Ssc2LogicParameter>();
        DeviceModel.AttachParameter<Ssc2OutputAlarmBehaviorParameter>();
        DeviceModel.AttachParameter<Ssc2DampingTimeParameter>().WithPacDampingTimeSettings();
    }

    public override void AttachParameterCollections()
    {
        // Both collections share the same layout and differ only in the switch number inserted
        // into each variable ID; for example, switch 2 yields "V_Cond_Switch2_R1_Trig".
        DeviceModel.Ssc1WindowParameters = new ParameterCollection(AddSscWindowParameters(1));
        DeviceModel.Ssc2WindowParameters = new ParameterCollection(AddSscWindowParameters(2));
    }

    /// <summary>
    /// Concatenates conductivity, concentration and temperature sources in that order, giving 3 + 3
    /// + 2 = 8 entries; which entry is shown depends on its visibility condition, not on its
    /// position.
    /// </summary>
    public override IEnumerable<ConditionalChartSource> GetChartSourceDescriptions(
        BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection,
        bool slidersReadOnly)
    {
        return GetConductivityDescriptions(switchSourceParameter, switchParameterCollection, slidersReadOnly)
            .Concat(GetConcentrationDescriptions(switchSourceParameter, switchParameterCollection, slidersReadOnly))
            .Concat(new[]
            {
                GetCelsiusDescription(switchSourceParameter, switchParameterCollection, slidersReadOnly),
                GetFahrenheitDescription(switchSourceParameter, switchParameterCollection, slidersReadOnly)
            });
    }

    /// <summary>
    /// Builds the window layout by position: 0-2 are conductivity range 1 (min, max, hysteresis),
    /// 3-5 conductivity range 2, 6-8 concentration range 1, 9-11 concentration range 2, and 12-14
    /// temperature. The chart getters read positions 0, 1, 3, 4, 6, 7, 9, 10, 12 and 13, so
    /// inserting or reordering entries here would make them bind sliders to the wrong parameters.
    /// </summary>
    private IDeviceParameter[] AddSscWindowParameters(int sscIndex)
    {
        return new IDeviceParameter[]
        {
            AddSscWindowConductivityMinMaxParameter($"V_Cond_Switch{sscIndex}_R1_Trig", 1,
                WindowMinTitle),
            AddSscWindowConductivityMinMaxParameter( $"V_Cond_Switch{sscIndex}_R1_Trig", 2,
                WindowMaxTitle),
            AddSscWindowConductivityHysteresisParameter($"V_Switch{sscIndex}_Cond_R1_Output_Logic", 3),

            AddSscWindowConductivityMinMaxParameter($"V_Cond_Switch{sscIndex}_R2_Trig", 1,
                WindowMinTitle),
            AddSscWindowConductivityMinMaxParameter($"V_Cond_Switch{sscIndex}_R2_Trig", 2,
                WindowMaxTitle),
            AddSscWindowConductivityHysteresisParameter($"V_Switch{sscIndex}_Cond_R2_Output_Logic", 3),

            AddSscWindowConcentrationMinMaxParameter($"V_Conc_Switch{sscIndex}_R1_Trig", 1, WindowMinTitle),
            AddSscWindowConcentrationMinMaxParameter($"V_Conc_Switch{sscIndex}_R1_Trig", 2, WindowMaxTitle),
            AddSscWindowConcentrationHysteresisParameter($"V_Switch{sscIndex}_Conc_R1_Output_Logic", 3),

            AddSscWindowConcentrationMinMaxParameter($"V_Conc_Switch{sscIndex}_R2_Trig", 1, WindowMinTitle),
            AddSscWindowConcentrationMinMaxParameter($"V_Conc_Switch{sscIndex}_R2_Trig", 2, WindowMaxTitle),
            AddSscWindowConcentrationHysteresisParameter($"V_Switch{sscIndex}_Conc_R2_Output_Logic", 3),

            AddSscWindowTemperatureMinMaxParameter($"V_Temp_Switch{sscIndex}_Trig", 1, WindowMinTitle),
            AddSscWindowTemperatureMinMaxParameter($"V_Temp_Switch{sscIndex}_Trig", 2, WindowMaxTitle),
            AddSscWindowTemperatureHysteresisParameter($"V_Switch{sscIndex}_Output_Logic", 3)
        };
    }

    /// <summary>
    /// Window min and max share one variable ID and are told apart only by subIndex 1 and 2; both
    /// are float parameters in µS/cm, shown with one decimal.
    /// </summary>
    private IDeviceParameter AddSscWindowConductivityMinMaxParameter(string variableId, int subIndex, string title) =>
        DeviceModel.AddFloatParameter(variableId, subIndex, Utils.NumberFormat.OneDecimal, Utils.Unit.MicroSiemensPerCentimeter,
            1000.0, title);

    /// <summary>
    /// Hysteresis uses a different variable ID at subIndex 3 and is created as a long parameter,
    /// unlike the float min/max, though it has the same unit and format.
    /// </summary>
    private IDeviceParameter AddSscWindowConductivityHysteresisParameter(string variableId, int subIndex) =>
        DeviceModel.AddLongParameter(variableId, subIndex, Utils.NumberFormat.OneDecimal, Utils.Unit.MicroSiemensPerCentimeter,
            0.001, HysteresisTitle);

    /// <summary>
    /// Concentration limits use mg/kg with two decimals; min and max again differ only by subIndex.
    /// </summary>
    private IDeviceParameter AddSscWindowConcentrationMinMaxParameter(string variableId, int subIndex, string title) =>
        DeviceModel.AddFloatParameter(variableId, subIndex, Utils.NumberFormat.TwoDecimal, Utils.Unit.MilligramPerKilogram,
            0.1, title);

    private IDeviceParameter AddSscWindowConcentrationHysteresisParameter(string variableId, int subIndex) =>
        DeviceModel.AddLongParameter(variableId, subIndex, Utils.NumberFormat.TwoDecimal,
            Utils.Unit.MilligramPerKilogram,
            0.1, HysteresisTitle);

    /// <summary>
    /// Temperature limits are declared in Kelvin with three decimals, then linked to the device's
    /// temperature unit descriptor.
    /// </summary>
    private IDeviceParameter AddSscWindowTemperatureMinMaxParameter(string variableId, int subIndex,
        string title)
    {
        var parameter = DeviceModel.AddFloatParameter(variableId, subIndex, Utils.NumberFormat.ThreeDecimal,
            Utils.Unit.Kelvin, 0.01, title);

        // Looks up the descriptor from the device model at creation time, so that parameter has to
        // be attached before AttachParameterCollections runs.
        parameter.UnitProvidingParameter = DeviceModel.GetParameter<ITemperatureUnitDescriptorParameter>();
        return parameter;
    }

    /// <summary>
    /// Builds the temperature hysteresis the same way as the temperature limits, as a long
    /// parameter at subIndex 3 that also takes its unit from the descriptor.
    /// </summary>
    private IDeviceParameter AddSscWindowTemperatureHysteresisParameter(string variableId, int subIndex)
    {
        var parameter = DeviceModel.AddLongParameter(variableId, subIndex, Utils.NumberFormat.ThreeDecimal,
            Utils.Unit.Kelvin, 0.01,
            HysteresisTitle);

        parameter.UnitProvidingParameter = DeviceModel.GetParameter<ITemperatureUnitDescriptorParameter>();
        return parameter;
    }

    /// <summary>
    /// Uses positions 0/1 for range 1 and 3/4 for range 2, skipping the hysteresis entries at 2 and
    /// 5, which get no slider.
    /// </summary>
    private ConditionalChartSource[] GetConductivityDescriptions(BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection, bool slidersReadOnly)
    {
        var sscMinParameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(0);
        var sscMaxParameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(1);
        var sscMinRange2Parameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(3);
        var sscMaxRange2Parameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(4);

        // Every conductivity source requires the switch source to be in the Conductivity state;
        // this is then combined with one state of the forced range selection.
        var switchSourceCondition = new StateVisibilityCondition(switchSourceParameter,
            SscConductivitySourceParameterBase.ConductivityStates.Conductivity);

        // With range selection disabled, the chart still shows conductivity but without window
        // sliders.
        var condConditionDisable = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            switchSourceCondition,
            DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Disable));

        var condConditionCond1 = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            switchSourceCondition,
            DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));

        var condConditionCond2 = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            switchSourceCondition,
            DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));

        // The prefix is joined directly to the shared titles, giving slider labels such as "Range
        // 1 Window min" and "Range 1 Window max"; the trailing space in the prefix provides the
        // gap.
        var rangeSlider1 = GetChartRangeSliderConfig(sscMinParameter, sscMaxParameter, slidersReadOnly, "Range 1 ", true);
        var rangeSlider2 = GetChartRangeSliderConfig(sscMinRange2Parameter, sscMaxRange2Parameter, slidersReadOnly,
            "Range 2 ", true);

        // Only the Range1 and Range2 variants carry a slider; the Disable variant gets an empty
        // slider list from CreateConductivityChartSource.
        return new[]
        {
            CreateConductivityChartSource(condConditionDisable),
            CreateConductivityChartSource(condConditionCond1, rangeSlider1),
            CreateConductivityChartSource(condConditionCond2, rangeSlider2)
        };
    }

    /// <summary>
    /// Same structure as the conductivity descriptions, shifted by six positions: 6/7 for range 1
    /// and 9/10 for range 2, gated on the Concentration source state.
    /// </summary>
    private ConditionalChartSource[] GetConcentrationDescriptions(BaseTypes.Long.ILongParameter switchSourceParameter,
        ParameterCollection switchParameterCollection, bool slidersReadOnly)
    {
        var sscMinParameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(6);
        var sscMaxParameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(7);
        var sscMinRange2Parameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(9);
        var sscMaxRange2Parameter = switchParameterCollection.GetParameter<BaseTypes.INumericParameter>(10);

        var signalConditionConcentration = new StateVisibilityCondition(switchSourceParameter,
            SscConductivitySourceParameterBase.ConductivityStates.Concentration);

        var concConditionDisable = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            signalConditionConcentration,
            DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Disable));

        var concConditionCond1 = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            signalConditionConcentration,
            DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));

        var concConditionCond2 = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            signalConditionConcentration,
            DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));

        var rangeSlider1 = GetChartRangeSliderConfig(sscMinParameter, sscMaxParameter, slidersReadOnly, "Range 1 ", true);
        var rangeSlider2 = GetChartRangeSliderConfig(sscMinRange2Parameter, sscMaxRange2Parameter, slidersReadOnly,
            "Range 2 ", true);

        return new[]
        {
            CreateConcentrationChartSource(concConditionDisable),
            CreateConcentrationChartSource(concConditionCond1, rangeSlider1),
            CreateConcentrationChartSource(concConditionCond2, rangeSlider2)
        };
    }
}
