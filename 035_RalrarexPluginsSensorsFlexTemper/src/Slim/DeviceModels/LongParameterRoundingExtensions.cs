/*
 * Writes a rounded value to a long parameter only when its current scaled value matches neither
 * rounding of the new value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public static class LongParameterRoundingExtensions
    {
        public static void AssignScaledValueWithSelectiveRounding(this ILongParameter parameter, double newValue)
        {
            // ToZero truncates, so for 2.7 the two candidates are 2 and 3. A current value of 2 or
            // 3 is kept, and any other is replaced with 3.
            var inferiorValue = (long)System.Math.Round(newValue, MidpointRounding.ToZero);
            var superiorValue = (long)System.Math.Round(newValue, MidpointRounding.AwayFromZero);
            var currentValue = (long)((INumericParameter)parameter).ScaledValue;
            if (inferiorValue == currentValue)
            {
                return;
            }
            if (superiorValue == currentValue)
            {
                return;
            }
            ((INumericParameter)parameter).ScaledValue = superiorValue;
        }
    }
}
