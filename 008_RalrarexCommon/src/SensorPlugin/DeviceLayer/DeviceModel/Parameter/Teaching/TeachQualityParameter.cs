/*
 * Declares teach quality as a long parameter on sub-index 87 of V_TeachQuality, with states that
 * judge the value as OK or Not OK.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach
{
    public class TeachQualityParameter : LongParameterDecoratorBase, ITeachQualityParameter
    {
        public TeachQualityParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Four numbers map onto two states: 0 and 1 both give OK, and 2 and 3 both give NotOK. A
        /// number outside 0 to 3 has no state listed here.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<TeachQualityParameter>()
                .WithVariableId("V_TeachQuality")
                .WithTitle("Quality")
                .WithSubIndex(87)
                .WithOverwritingStates(new List<DeviceState>
                {
                    new DeviceState(0, States.OK),
                    new DeviceState(1, States.OK),
                    new DeviceState(2, States.NotOK),
                    new DeviceState(3, States.NotOK)
                });
        }

        public enum States
        {
            OK,
            [Description("Not OK")] NotOK
        }
    }
}
