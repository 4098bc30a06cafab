using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    /// <summary>
    ///     A specific K0 gating parameter for HOG devices that extends the capabilities of the base long parameter.
    /// </summary>
    public class K0GatingParameter : LongParameterDecoratorBase, IK0GatingParameter
    {
        /// <summary>
        ///     Defines the possible K0 gating states.
        ///     See the HOG datasheet for further information.
        /// </summary>
        public enum States
        {
            /// <summary>
            ///     The highest speed range (90° @K1=K2=1).
            /// </summary>
            [Description("90° @K1=K2=1")]
            Degree90,

            /// <summary>
            ///     The medium speed range (180° @K2=0).
            /// </summary>
            [Description("180° @K2=0")]
            Degree180K2Is0,

            /// <summary>
            ///     The medium speed range (180° @K1=1).
            /// </summary>
            [Description("180° @K1=1")]
            Degree180K1Is1,

            /// <summary>
            ///     The lowest speed range (180° @K1=0).
            /// </summary>
            [Description("180° @K1=0")]
            Degree180K1Is0
        }

        /// <inheritdoc cref="K0GatingParameter" />
        public K0GatingParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        ///     Gets a builder to create new <see cref="K0GatingParameter"/> instances.
        /// </summary>
        /// <returns>
        ///     A builder to create new <see cref="K0GatingParameter"/> instances.
        /// </returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // The States members have no explicit values, so they number from zero in declaration
            // order: Degree90 is 0 and Degree180K1Is0 is 3. Inserting or reordering members shifts
            // the numbers offered as states for this variable. The variable id must stay exactly
            // as written, because it names the device value being bound.
            return new LongParameterBuilder<K0GatingParameter>().WithVariableId("SDL_DID_K0_GATING").WithTitle("K0-Gating").WithStates<States>();
        }
    }
}
