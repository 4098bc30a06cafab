using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    /// <summary>
    /// State parameter for the sonic cone width, chosen from narrow, medium and wide.
    /// </summary>
    public class SonicConeParameter : StateParameterDecoratorBase,
        ISonicConeParameter
    {
        public SonicConeParameter(StateParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Each enum member is paired below with the raw device value it maps to.
        /// </summary>
        public enum States
        {
            Narrow,
            Medium,
            Wide
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            var builder = new StateParameterBuilder<SonicConeParameter>
            {
                Id = "V_BeamFormingSettings",
                SubIndex = 1
            };

            // Raw values 0, 1 and 2 map to Narrow, Medium and Wide; a new width needs both an enum
            // member and an entry here.
            builder.States.AddRange(new List<DeviceState>
            {
                new DeviceState(0, States.Narrow),
                new DeviceState(1, States.Medium),
                new DeviceState(2, States.Wide)
            });

            return builder;
        }
    }
}
