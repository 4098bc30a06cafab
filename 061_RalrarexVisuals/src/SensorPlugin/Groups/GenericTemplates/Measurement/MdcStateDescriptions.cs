/*
 * Holds one description per MDC source state, each with a default that callers may replace, for
 * example with a MdcStateDescriptionFromParameter. Most defaults define only a title from the
 * state enum and the default number format, so their unit and scale come from the device
 * parameters. EnumerateDescriptions builds a new list of all eighteen entries in a fixed order on
 * each call. MdcMeasurementValueViewModel reads that list once in its constructor to register
 * definitions, and again on each unit or scale change to find the active state.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    public class MdcStateDescriptions
    {
        #region Properties

        /// <summary>
        /// Defaults like this one set no unit or scale factor, so neither counts as defined.
        /// </summary>
        public IMdcStateDescription PressureDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Pressure);

        public IMdcStateDescription QualityDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.QualityValue);

        public IMdcStateDescription IntensityDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.IntensityValue);

        public IMdcStateDescription AttenuationDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.AttenuationValue);

        public IMdcStateDescription ProcessTempDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.ProcessTemperature);

        public IMdcStateDescription DistanceDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Distance);

        public IMdcStateDescription FrequencyDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Frequency);

        /// <summary>
        /// Setting Unit, even to its default value, marks the unit as defined, so the switch
        /// counters ignore the device unit code. Their scale factor stays undefined and still comes
        /// from the device.
        /// </summary>
        public IMdcStateDescription Ssc1SwitchCounterDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Ssc1SwitchCounter)
        {
            NumberFormat = NumberFormat.Integer,
            Unit = Unit.NotDefinedByUnitCode26
        };

        public IMdcStateDescription Ssc2SwitchCounterDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Ssc2SwitchCounter)
        {
            NumberFormat = NumberFormat.Integer,
            Unit = Unit.NotDefinedByUnitCode26
        };

        public IMdcStateDescription Ssc3SwitchCounterDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Ssc3SwitchCounter)
        {
            NumberFormat = NumberFormat.Integer,
            Unit = Unit.NotDefinedByUnitCode26
        };

        public IMdcStateDescription Ssc4SwitchCounterDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Ssc4SwitchCounter)
        {
            NumberFormat = NumberFormat.Integer,
            Unit = Unit.NotDefinedByUnitCode26
        };

        public IMdcStateDescription ProcessValueDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.ProcessValue);

        public IMdcStateDescription MinProcessValueDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.MinProcessValue);

        public IMdcStateDescription MaxProcessValueDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.MaxProcessValue);

        public IMdcStateDescription PeakPeakProcessValueDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.PeakPeakProcessValue);

        public IMdcStateDescription SampleAndHoldProcessValueDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.SampleAndHoldProcessValue);

        public IMdcStateDescription SampleAndHoldDeltaProcessValueDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.SampleAndHoldDeltaProcessValue);

        /// <summary>
        /// Only the format is fixed here; Level's unit and scale still come from the device
        /// parameters.
        /// </summary>
        public IMdcStateDescription LevelDescription { get; set; } = new MdcStateDescription(MdcSourceParameter.States.Level) { NumberFormat = NumberFormat.Integer };

        #endregion

        #region Methods

        /// <summary>
        /// The properties are read at call time. Replacing one after a view model is built changes
        /// the active-state lookup but not the definitions that view model registered in its
        /// constructor. If two entries share a flag, the earlier one wins the lookup.
        /// </summary>
        public List<IMdcStateDescription> EnumerateDescriptions()
        {
            return new List<IMdcStateDescription>
                   {
                       PressureDescription,
                       QualityDescription,
                       IntensityDescription,
                       AttenuationDescription,
                       ProcessTempDescription,
                       DistanceDescription,
                       FrequencyDescription,
                       Ssc1SwitchCounterDescription,
                       Ssc2SwitchCounterDescription,
                       Ssc3SwitchCounterDescription,
                       Ssc4SwitchCounterDescription,
                       ProcessValueDescription,
                       MinProcessValueDescription,
                       MaxProcessValueDescription,
                       PeakPeakProcessValueDescription,
                       SampleAndHoldProcessValueDescription,
                       SampleAndHoldDeltaProcessValueDescription,
                       LevelDescription
                   };
        }

        #endregion
    }
}
