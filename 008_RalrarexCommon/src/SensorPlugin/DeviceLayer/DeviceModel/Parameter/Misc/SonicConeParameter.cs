/*
 * Maps the raw values 0, 1 and 2 of sub-index 1 of V_BeamFormingSettings to members of the nested
 * States enum. This lets the wrapped long parameter be shown and set as a choice, while the
 * constructor only hands it to the decorator base.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    /// <summary>
    /// The sonic cone width, chosen from narrow, medium and wide: a long parameter with states, as
    /// the beam forming group's radio buttons take it.
    /// </summary>
    public class SonicConeParameter : LongParameterDecoratorBase,
        ISonicConeParameter
    {
        public SonicConeParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// The members serve as labels for the device states built below. The raw values are paired
        /// with them explicitly there and are not taken from the enum's own numbers.
        /// </summary>
        public enum States
        {
            Narrow,
            Medium,
            Wide
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each DeviceState pairs a raw device value with an enum member; for example, a
            // reading of 1 stands for Medium.
            return new LongParameterBuilder<SonicConeParameter>()
                .WithVariableId("V_BeamFormingSettings")
                .WithSubIndex(1)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.Narrow),
                    new DeviceState(1, States.Medium),
                    new DeviceState(2, States.Wide)
                });
        }
    }
}
