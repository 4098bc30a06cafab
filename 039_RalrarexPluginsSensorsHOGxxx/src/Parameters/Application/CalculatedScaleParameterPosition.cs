/*
 * Computes the scale factor for a calculated position value. The constructor points the wrapped
 * CalculatedFloatParameter's CalcFactorFunc at this class. Each call takes a gear factor and a
 * rope length factor from the source parameters through the base class. It then scales one fixed
 * base step by those factors according to PositionUnit.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Sdl;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.Utils;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    public class CalculatedScaleParameterPosition : CalculatedScaleParameterBase
    {
        public CalculatedScaleParameterPosition(CalculatedFloatParameter parameter) : base(parameter)
        {
            // Replaces whatever CalcFactorFunc the parameter held, so factor requests on that
            // parameter reach the method below.
            parameter.CalcFactorFunc = CalcFactorFunc;
        }

        private double CalcFactorFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            (double gearFactor, double ropeLengthFactor) = GetGearFactorAndRopeLengthFactor(sourceParameters);
            
            // 360 / 2^22 = 360 / 4194304 ≈ 0.0000858, which is the Degree result when gearFactor
            // is 1; ArcMinute multiplies it by 60 to give ≈ 0.00515.
            double defaultFactor = (1.0 / Math.Pow(2, 22)) * 360;
            // The length units also multiply by ropeLengthFactor, and Inch converts that
            // millimetre result. Units not listed fall to the last arm and get a factor of 1.
            return PositionUnit switch
            {
                Unit.Degree => defaultFactor * gearFactor,
                Unit.Radian => defaultFactor * gearFactor * DegToRadFactor,
                Unit.ArcMinute => defaultFactor * gearFactor * 60,
                Unit.Millimeter => defaultFactor * gearFactor * ropeLengthFactor,
                Unit.Inch => defaultFactor * gearFactor * ropeLengthFactor * MillimeterToInchFactor,
                _ => 1f
            };
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<CalculatedScaleParameterPosition>();
        }
    }
}
