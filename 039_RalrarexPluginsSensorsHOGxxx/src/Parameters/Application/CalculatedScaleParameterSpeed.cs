/*
 * Computes the scale factor for a calculated speed value. The constructor installs CalcFactorFunc
 * on the wrapped parameter. Each call takes the gear and rope length factors from the base class
 * helper, then picks a multiplier by SpeedUnit.
 */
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
    public class CalculatedScaleParameterSpeed : CalculatedScaleParameterBase
    {
        public CalculatedScaleParameterSpeed(CalculatedFloatParameter parameter) : base(parameter)
        {
            parameter.CalcFactorFunc = CalcFactorFunc;
        }

        private double CalcFactorFunc(ICollection<IDeviceParameter> sourceParameters)
        {
            (double gearFactor, double ropeLengthFactor) = GetGearFactorAndRopeLengthFactor(sourceParameters);
            
            // The degree-based arms use 6 because 1 round per minute is 360 degrees in 60 seconds.
            // For example, gearFactor 2 gives 2 for RoundsPerMin and 12 for DegreePerSecond. Any
            // unit not listed yields NaN, whereas the position class yields 1.
            return SpeedUnit switch
            {
                Unit.RoundsPerMin => 1.0 * gearFactor,
                Unit.RadianPerSecond => 1.0 * gearFactor * RpmToRadPerSecFactor,
                Unit.DegreePerSecond => 6.0 * gearFactor,
                Unit.MillimeterPerSecond => 6.0 * gearFactor * ropeLengthFactor,
                Unit.InchPerSecond => 6.0 * gearFactor * ropeLengthFactor * MillimeterToInchFactor,
                _ => double.NaN,
            };
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedFloatParameterBuilder<CalculatedScaleParameterSpeed>();
        }
    }
}
