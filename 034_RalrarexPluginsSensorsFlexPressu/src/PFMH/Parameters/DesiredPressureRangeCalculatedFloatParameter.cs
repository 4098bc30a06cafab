/*
 * Provides two calculated float parameters that each supply a numeric limiter in place of fixed
 * limits. Each constructor gives its limiter function to the wrapped parameter. When that function
 * is called, it reads the current pressure read-out and the cell's scaled minimum and maximum
 * through GetSourceParameter. It returns a window centred on the read-out that is 10% of the cell
 * span wide on each side.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class DesiredPressureRangeCalculatedFloatParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        public DesiredPressureRangeCalculatedFloatParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            // This must happen in the constructor, so the wrapped parameter has the limiter
            // callback from the time the decorator is made.
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var value = GetSourceParameter<PressureReadOutScaledCalculatedParameter>();
            var max = GetSourceParameter<CellPressureMaxCalculatedFloatParameter>();

            // Math.Abs makes the span the same whichever of min and max is larger. For example, a
            // min of -1 and a max of 10 give a range of 11.
            var range = Math.Abs(GetSourceParameter<CellPressureMinCalculatedFloatParameter>().ScaledValue - max.ScaledValue);

            // With the range of 11 and a read-out of 5, the limiter is 5 − 1.1 = 3.9 to 5 + 1.1 =
            // 6.1.
            return new NumericLimiter(value.ScaledValue - range * 0.1, value.ScaledValue + range * 0.1);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<DesiredPressureRangeCalculatedFloatParameter>()
                .WithTitle("Desired pressure range")
                .WithNumberFormat(NumberFormat.Long);
        }
    }

    /// <summary>
    /// Works the same way as the class above, but centres the window on the user-scaled read-out.
    /// </summary>
    public class DesiredUserPressureRangeCalculatedFloatParameter : CalculatedFloatParameterDecoratorBase, ILimiterProvidingParameter
    {
        public DesiredUserPressureRangeCalculatedFloatParameter(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcLimiterFunc = CalcLimiterFunc;
        }

        private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
        {
            var value = GetSourceParameter<PressureReadOutScaledUserCalculatedParameter>();
            var min = GetSourceParameter<CellPressureMinCalculatedFloatParameter>();
            var max = GetSourceParameter<CellPressureMaxCalculatedFloatParameter>();

            // The span still comes from the same cell min and max scaled values as the non-user
            // variant. Only the centre point differs between the two classes.
            var range = Math.Abs(min.ScaledValue - max.ScaledValue);

            return new NumericLimiter(value.ScaledValue - range * 0.1, value.ScaledValue + range * 0.1);
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<DesiredUserPressureRangeCalculatedFloatParameter>()
                .WithTitle("Desired user pressure range")
                .WithNumberFormat(NumberFormat.Long);
        }
    }
}
