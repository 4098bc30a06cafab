/*
 * Configures the switch outputs of an AFIx device model and the chart sources that show their
 * switch windows. AttachParameters registers the source, output-mode, logic and damping-time
 * parameters, and the first two map raw device values to named states. AttachParameterCollections
 * builds a fifteen-entry window collection with three entries for each of five switches: min, max
 * and hysteresis. The fifth switch works in degrees Celsius. GetChartSourceDescriptions reads min
 * and max entries back from a collection by index, so it depends on that three-per-switch layout.
 * It pairs those entries with visibility conditions so that one chart source fits each measurement
 * mode and range selection.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions
{
    /// <summary>
    /// Represents the AFIx switch additions.
    /// </summary>
    /// <seealso cref="SwitchAdditionBase" />
    public class AFIxSwitchAddition : SwitchAdditionBase
    {
        /// <summary>
        /// Attaches the switch parameters.
        /// </summary>
        public override void AttachParameters()
        {
            // Raw source value 5 maps to the Temperature state and 1 maps to
            // ConductivityOrConcentration. The chart visibility conditions below test the passed
            // source parameter against ConductivityOrConcentration, so this mapping decides which
            // raw value brings those charts into view.
            DeviceModel.AttachParameter<Ssc1SourceParameter>()
                .WithVariableId("V_Switch1_SourceSettings")
                .WithSubIndex(1)
                .WithOverwritingStates(new[]
                {
                    new DeviceState(5L, SscConductivitySourceParameterBase.ConductivityStates.Temperature, null),
                    new DeviceState(1L, SscConductivitySourceParameterBase.ConductivityStates.ConductivityOrConcentration, null),
                });
            // Raw values 0, 1, 2 and 4 map to Off, PushPull, PNP and NPN. Raw value 3 is not
            // listed.
            DeviceModel.AttachParameter<Ssc1OutputFunctionParameter>()
                .WithVariableId("V_Switch1_Output_Mode")
                .WithOverwritingStates(new[]
                {
                    new DeviceState(0L, Ssc1OutputFunctionParameter.States.Off, null),
                    new DeviceState(1L, Ssc1OutputFunctionParameter.States.PushPull, null),
                    new DeviceState(2L, Ssc1OutputFunctionParameter.States.PNP, null),
                    new DeviceState(4L, Ssc1OutputFunctionParameter.States.NPN, null),
                });
            DeviceModel.AttachParameter<Ssc1LogicParameter>();
            // Unlike source and output mode, logic is attached with no builder calls, and damping
            // time only takes the AFI damping-time settings.
            DeviceModel.AttachParameter<Ssc1DampingTimeParameter>()
                .WithAfiDampingTimeSettings();
        }

        /// <summary>
        /// Attaches the switch parameter collections.
        /// </summary>
        public override void AttachParameterCollections()
        {
            // Assigns a new collection built in the order AddSscWindowParameters lists its
            // entries. The index lookups in the chart methods rely on that order, so reordering
            // the list changes which parameters the sliders are bound to.
            DeviceModel.Ssc1WindowParameters = new ParameterCollection(AddSscWindowParameters());
        }

        /// <summary>
        /// Gets the chart source descriptions.
        /// </summary>
        /// <param name="switchSourceParameter">The switch source parameter.</param>
        /// <param name="switchParameterCollection">The switch parameter collection.</param>
        /// <param name="slidersReadOnly">if set to <c>true</c> [sliders read only].</param>
        /// <returns>The charts source description.</returns>
        public override IEnumerable<ConditionalChartSource> GetChartSourceDescriptions(
            ILongParameter switchSourceParameter,
            ParameterCollection switchParameterCollection,
            bool slidersReadOnly) =>
            GetConductivityDescriptions(
                switchSourceParameter,
                switchParameterCollection,
                slidersReadOnly)
            .Concat(
                GetConcentrationDescriptions(
                    switchSourceParameter,
                    switchParameterCollection,
                    slidersReadOnly))
            .Concat(
                new[]
                {
                    GetCelsiusDescription(
                        switchSourceParameter,
                        switchParameterCollection,
                        slidersReadOnly),
                    GetFahrenheitDescription(
                        switchSourceParameter,
                        switchParameterCollection,
                        slidersReadOnly),
                });

        /// <summary>
        /// Each switch gets three entries in fixed order. Min is sub-index 1 and max is sub-index 2
        /// of the switch's Trig variable, and hysteresis is sub-index 3 of its Output_Logic
        /// variable. Switch n's min therefore sits at collection index 3(n-1) and its max at
        /// 3(n-1)+1; for example, switch 3 uses 6 and 7. Switches 1 to 4 use the percentage
        /// helpers, and switch 5 uses the Celsius helpers at indices 12 to 14.
        /// </summary>
        private IDeviceParameter[] AddSscWindowParameters() =>
            new[]
            {
                AddSscWindowMinMaxParameter("V_Switch1_Trig", 1, WindowMinTitle),
                AddSscWindowMinMaxParameter("V_Switch1_Trig", 2, WindowMaxTitle),
                AddSscWindowHysteresisParameter("V_Switch1_Output_Logic", 3),
                AddSscWindowMinMaxParameter("V_Switch2_Trig", 1, WindowMinTitle),
                AddSscWindowMinMaxParameter("V_Switch2_Trig", 2, WindowMaxTitle),
                AddSscWindowHysteresisParameter("V_Switch2_Output_Logic", 3),
                AddSscWindowMinMaxParameter("V_Switch3_Trig", 1, WindowMinTitle),
                AddSscWindowMinMaxParameter("V_Switch3_Trig", 2, WindowMaxTitle),
                AddSscWindowHysteresisParameter("V_Switch3_Output_Logic", 3),
                AddSscWindowMinMaxParameter("V_Switch4_Trig", 1, WindowMinTitle),
                AddSscWindowMinMaxParameter("V_Switch4_Trig", 2, WindowMaxTitle),
                AddSscWindowHysteresisParameter("V_Switch4_Output_Logic", 3),
                AddSscWindowTemperatureMinMaxParameter("V_Switch5_Trig", 1, WindowMinTitle),
                AddSscWindowTemperatureMinMaxParameter("V_Switch5_Trig", 2, WindowMaxTitle),
                AddSscWindowTemperatureHysteresisParameter("V_Switch5_Output_Logic", 3),
            };

        /// <summary>
        /// Creates a float threshold with one decimal, percentage unit and 1 as the fifth argument.
        /// It then links the threshold to ConcentrationConductivityUnitDescriptorParameter as its
        /// unit-providing parameter and bounds values with a limiter from 0 to 65535.
        /// </summary>
        private IDeviceParameter AddSscWindowMinMaxParameter(string variableId, int subIndex, string title)
        {
            var parameter = DeviceModel.AddFloatParameter(
                variableId,
                subIndex,
                NumberFormat.OneDecimal,
                Unit.Percentage,
                1,
                title);
            parameter.UnitProvidingParameter = DeviceModel.GetParameter<ConcentrationConductivityUnitDescriptorParameter>();
            parameter.Limiter = new NumericLimiter(0, 65535);
            return parameter;
        }

        /// <summary>
        /// Hysteresis is a long parameter rather than a float, and it is passed 0.001 where the
        /// thresholds pass 1. It shares the thresholds' unit-providing parameter but gets no
        /// limiter.
        /// </summary>
        private IDeviceParameter AddSscWindowHysteresisParameter(string variableId, int subIndex)
        {
            var parameter = DeviceModel.AddLongParameter(
                variableId,
                subIndex,
                NumberFormat.OneDecimal,
                Unit.Percentage,
                0.001,
                HysteresisTitle);
            parameter.UnitProvidingParameter = DeviceModel.GetParameter<ConcentrationConductivityUnitDescriptorParameter>();

            return parameter;
        }

        /// <summary>
        /// Switch 5 thresholds keep the Celsius unit with no unit-providing parameter and are
        /// limited to the range -50 to 200.
        /// </summary>
        private IDeviceParameter AddSscWindowTemperatureMinMaxParameter(string variableId, int subIndex, string title)
        {
            var parameter = DeviceModel.AddFloatParameter(
                variableId,
                subIndex,
                NumberFormat.OneDecimal,
                Unit.Celsius,
                1,
                title);
            parameter.Limiter = new NumericLimiter(-50, 200);
            return parameter;
        }

        /// <summary>
        /// Temperature hysteresis is a long parameter in Celsius, passed 0.001, with neither a
        /// unit-providing parameter nor a limiter.
        /// </summary>
        private IDeviceParameter AddSscWindowTemperatureHysteresisParameter(string variableId, int subIndex) =>
            DeviceModel.AddLongParameter(
                variableId,
                subIndex,
                NumberFormat.OneDecimal,
                Unit.Celsius,
                0.001,
                HysteresisTitle);

        /// <summary>
        /// Builds five conductivity chart sources. The first is for automatic range selection and
        /// has no slider. Each of the other four is for a forced range 1 to 4, with a slider bound
        /// to that switch's min and max. Together with the five concentration sources and the
        /// Celsius and Fahrenheit entries, GetChartSourceDescriptions returns 5 + 5 + 2 = 12 chart
        /// sources.
        /// </summary>
        private ConditionalChartSource[] GetConductivityDescriptions(
            ILongParameter switchSourceParameter,
            ParameterCollection switchParameterCollection,
            bool slidersReadOnly)
        {
            // Indices 0/1, 3/4, 6/7 and 9/10 are the min and max entries of switches 1 to 4.
            // Hysteresis slots 2, 5, 8 and 11 and the switch 5 slots 12 to 14 are not read here.
            var switch1On = switchParameterCollection.GetParameter<INumericParameter>(0);
            var switch1Off = switchParameterCollection.GetParameter<INumericParameter>(1);
            var swith2On = switchParameterCollection.GetParameter<INumericParameter>(3);
            var switch2Off = switchParameterCollection.GetParameter<INumericParameter>(4);
            var switch3On = switchParameterCollection.GetParameter<INumericParameter>(6);
            var switch3Off = switchParameterCollection.GetParameter<INumericParameter>(7);
            var switch4On = switchParameterCollection.GetParameter<INumericParameter>(9);
            var switch4Off = switchParameterCollection.GetParameter<INumericParameter>(10);

            var conductivity = new StateVisibilityCondition(
                switchSourceParameter,
                SscConductivitySourceParameterBase.ConductivityStates.ConductivityOrConcentration);
            // Measurement mode Conductivity is the only condition that separates these sources
            // from the concentration set, whose source condition tests the same state.
            var hardwareRange =
                new StateVisibilityCondition(
                    DeviceModel.GetParameter<IMeasurementModeParameter>(),
                    MeasurementModeParameter.States.Conductivity);

            // Each combination uses And, so a source is visible only while the source state, the
            // measurement mode and one range-selection state all match. The Disable state means no
            // forced range, which is why its source below gets a null slider.
            var conditionalAutomatic = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                conductivity,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Disable));
            var conditionalRange1 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                conductivity,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));
            var conditionalRange2 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                conductivity,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));
            var conditionalRange3 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                conductivity,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range3));
            var conditionalRange4 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                conductivity,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range4));

            // Range n's slider takes switch n's min and max parameters. slidersReadOnly passes
            // straight through, and the label and the three trailing flags follow the same pattern
            // for all four ranges.
            var sliderRange1 = GetChartRangeSliderConfig(switch1On, switch1Off, slidersReadOnly, "Range 1 ", true, false, false);
            var sliderRange2 = GetChartRangeSliderConfig(swith2On, switch2Off, slidersReadOnly, "Range 2 ", true, false, false);
            var sliderRange3 = GetChartRangeSliderConfig(switch3On, switch3Off, slidersReadOnly, "Range 3 ", true, false, false);
            var sliderRange4 = GetChartRangeSliderConfig(switch4On, switch4Off, slidersReadOnly, "Range 4 ", true, false, false);

            // The automatic source comes first, followed by ranges 1 to 4 in order.
            return new[]
            {
                    CreateConductivityChartSource(
                        conditionalAutomatic,
                        null),
                    CreateConductivityChartSource(
                        conditionalRange1,
                        sliderRange1),
                    CreateConductivityChartSource(
                        conditionalRange2,
                        sliderRange2),
                    CreateConductivityChartSource(
                        conditionalRange3,
                        sliderRange3),
                    CreateConductivityChartSource(
                        conditionalRange4,
                        sliderRange4),
            };
        }

        /// <summary>
        /// Mirrors GetConductivityDescriptions with the same index lookups, range states and slider
        /// bindings. It requires measurement mode Concentration instead and creates its sources
        /// through CreateConcentrationChartSource.
        /// </summary>
        private ConditionalChartSource[] GetConcentrationDescriptions(
            ILongParameter switchSourceParameter,
            ParameterCollection switchParameterCollection,
            bool slidersReadOnly)
        {
            var switch1On = switchParameterCollection.GetParameter<INumericParameter>(0);
            var switch1Off = switchParameterCollection.GetParameter<INumericParameter>(1);
            var swith2On = switchParameterCollection.GetParameter<INumericParameter>(3);
            var switch2Off = switchParameterCollection.GetParameter<INumericParameter>(4);
            var switch3On = switchParameterCollection.GetParameter<INumericParameter>(6);
            var switch3Off = switchParameterCollection.GetParameter<INumericParameter>(7);
            var switch4On = switchParameterCollection.GetParameter<INumericParameter>(9);
            var switch4Off = switchParameterCollection.GetParameter<INumericParameter>(10);

            var concentration = new StateVisibilityCondition(
                switchSourceParameter,
                SscConductivitySourceParameterBase.ConductivityStates.ConductivityOrConcentration);
            // Only this measurement-mode test differs from the conductivity set, because the
            // source condition above checks the same ConductivityOrConcentration state.
            var hardwareRange =
                new StateVisibilityCondition(
                    DeviceModel.GetParameter<IMeasurementModeParameter>(),
                    MeasurementModeParameter.States.Concentration);

            var conditionalAutomatic = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                concentration,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Disable));
            var conditionalRange1 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                concentration,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));
            var conditionalRange2 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                concentration,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));
            var conditionalRange3 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                concentration,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range3));
            var conditionalRange4 = new CombinedVisibilityCondition(
                CombinedVisibilityCondition.Operator.And,
                concentration,
                hardwareRange,
                DeviceModel.GetRangeVisCondition(ForceSelectionRangeParameter.States.Range4));

            // These are built exactly as in the conductivity set, so both sets bind the same
            // slider parameters for each range.
            var sliderRange1 = GetChartRangeSliderConfig(switch1On, switch1Off, slidersReadOnly, "Range 1 ", true, false, false);
            var sliderRange2 = GetChartRangeSliderConfig(swith2On, switch2Off, slidersReadOnly, "Range 2 ", true, false, false);
            var sliderRange3 = GetChartRangeSliderConfig(switch3On, switch3Off, slidersReadOnly, "Range 3 ", true, false, false);
            var sliderRange4 = GetChartRangeSliderConfig(switch4On, switch4Off, slidersReadOnly, "Range 4 ", true, false, false);

            return new[]
            {
                    CreateConcentrationChartSource(
                        conditionalAutomatic,
                        null),
                    CreateConcentrationChartSource(
                        conditionalRange1,
                        sliderRange1),
                    CreateConcentrationChartSource(
                        conditionalRange2,
                        sliderRange2),
                    CreateConcentrationChartSource(
                        conditionalRange3,
                        sliderRange3),
                    CreateConcentrationChartSource(
                        conditionalRange4,
                        sliderRange4),
            };
        }
    }
}
