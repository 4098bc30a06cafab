/*
 * Defines the test mode state as a long-valued parameter that also implements IHasWinchParameter.
 * GetBuilder sets its variable id and the title "State", then overwrites the states with a
 * two-entry table that maps raw values to the nested enum's labels.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using System.Collections.Generic;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;
using System.ComponentModel;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    public class TestModeParameter : LongParameterDecoratorBase, IHasWinchParameter
    {
        /// <summary>
        /// Members carry implicit values, AlwaysOn 0 and AlwaysOff 1, but the raw numbers come from
        /// the DeviceState table below, where 0 is AlwaysOff and 1 is AlwaysOn. The table, not the
        /// enum order, decides what each raw value shows.
        /// </summary>
        public enum States
        {
            [Description("Always on")]
            AlwaysOn,
            [Description("Always off")]
            AlwaysOff,
        }

        public TestModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TestModeParameter>()
                .WithVariableId("SDL_DID_PARAM_TESTMODE")
                .WithTitle("State")
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.AlwaysOff),
                    new DeviceState(1, States.AlwaysOn)
                });
        }
    }
}
