/*
 * Decorates a LongParameter as the analog output's dropout behaviour, listing the possible
 * behaviours as an enum. GetBuilder addresses sub-index 4 of the V_AnalogSetting variable, which
 * OutputTypeParameter shares at sub-index 2. The builder registers no DeviceStates, so the enum is
 * not mapped to values here.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc
{
    public class DropoutBehaviourParameter : LongParameterDecoratorBase, IDropoutBehaviourParameter
    {
        public DropoutBehaviourParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Members have no explicit values, so they count up from 0 in declaration order: LastValid
        /// is 0 and ScaleEnd is 7. Inserting or reordering members shifts every later value.
        /// </summary>
        public enum States
        {
            [Description("Last valid")]
            LastValid,
            Near,
            Far,

            // The behaviours the OMxx names.
            Invalid,
            Clamped,
            Last,

            // The behaviours the OM60 names.
            [Description("Zero value")]
            ZeroValue,
            [Description("Scale end")]
            ScaleEnd
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses an object initializer on the builder's properties instead of the fluent With…
            // extensions.
            return new LongParameterBuilder<DropoutBehaviourParameter>
            {
                Id = "V_AnalogSetting",
                SubIndex = 4,
                Title = "Dropout behaviour"
            };
        }
    }
}
