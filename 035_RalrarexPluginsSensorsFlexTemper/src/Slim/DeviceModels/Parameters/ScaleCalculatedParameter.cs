/*
 * Shows the alarm output level as a two-state choice. The stored alarm value is read as down-scale
 * or up-scale, and choosing a state writes a fixed alarm current back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters
{
    public class ScaleCalculatedParameter : CalculatedLongParameterDecoratorBase
    {
        /// <summary>
        /// Member order sets the numbers: DownScale is 0 and UpScale is 1, which match what the
        /// read and write delegates use.
        /// </summary>
        public enum States
        {
            [Description("Down-scale")]
            DownScale,
            [Description("Up-scale")]
            UpScale
        }

        public ScaleCalculatedParameter(CalculatedLongParameter parameter) : base(parameter)
        {
            parameter.CalcScaledValueFunc = CalcScaledValueFunc;
            parameter.WriteScaledValueAction = WriteScaledValueAction;
        }

        private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scale)
        {
            var pAlarmValue = GetSourceParameter<AlarmValueParameter>();

            // A value of 0 selects down-scale and sets 3.5; every other value, not just 1, sets
            // 23.
            if (scale.Equal(0))
                pAlarmValue.ScaledValue = 3.5;
            else
                pAlarmValue.ScaledValue = 23;

        }

        private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
        {
            var pAlarmValue = GetSourceParameter<AlarmValueParameter>();
            
            // 12 divides the two levels, so 3.5 reads as 0 and 23 reads as 1. An alarm value of
            // exactly 12 counts as down-scale.
            return pAlarmValue.ScaledValue > 12 ? 1 : 0; // 0 == Downscale
        }

        /// <summary>
        /// The alarm value is the only source parameter, and both delegates reach it through
        /// GetSourceParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedLongParameterBuilder<ScaleCalculatedParameter>()
                .WithSourceParameter<AlarmValueParameter>()
                .WithTitle("Scale")
                .WithStates<States>();
        }
    }
}
