/*
 * Wraps the device's Seal_Material variable as a long parameter whose value is one of four O-ring
 * materials. The constructor only hands the underlying parameter to the base decorator, and the
 * builder names the variable, sets the title and registers States as the set of allowed values.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Plugins.Sensors.PP20x.Parameters.Interfaces;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.PP20x.Parameters
{
    public class SealMaterialParameter : LongParameterDecoratorBase,
        ISealMaterialParameter
    {
        public SealMaterialParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// O-Ring material
        /// </summary>
        public enum States
        {
            /// <summary>
            /// Standard NBR O-Ring
            /// </summary>
            [Description("NBR (Standard)")]
            NBR = 0,

            /// <summary>
            /// EPDM O-Ring
            /// </summary>
            [Description("EPDM")]
            EPDM = 1,

            /// <summary>
            /// Viton O-Ring
            /// </summary>
            [Description("FKM (Viton)")]
            FKM = 2,

            /// <summary>
            /// Silicone O-Ring
            /// </summary>
            [Description("FVMQ (Silicone)")]
            FVMQ = 3,

        }

        /// <summary>
        /// The values 0 to 3 and their Description texts in States are the only materials this
        /// parameter declares; the builder passes the whole enum as its state set, so a member
        /// added to States is included through the same call.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<SealMaterialParameter>()
                .WithVariableId("Seal_Material")
                .WithTitle("O-ring material")
                .WithStates<States>();
        }
    }
}
