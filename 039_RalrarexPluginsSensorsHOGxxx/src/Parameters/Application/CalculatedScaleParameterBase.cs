using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Unit = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application
{
    /// <summary>
    /// Base of the scale factors that turn the encoder's raw speed and position into the units the
    /// user chose: the gear and rope length factors of the mechanical configuration and the speed
    /// and position units, taken from the source parameters (the last of each type). As the
    /// application charts compute it, the gear factor is the denominator over the nominator (1
    /// without gears, 0 for a nominator of 0; a nominator among no sources counts as 1), the rope
    /// length is the winch circumference (0 without a winch).
    /// </summary>
    public abstract class CalculatedScaleParameterBase : CalculatedFloatParameterDecoratorBase
    {
        protected const double MillimeterToInchFactor = 1.0 / 25.4;
        protected const double RpmToRadPerSecFactor = 2 * Math.PI / 60;
        protected const double DegToRadFactor = Math.PI / 180;

        protected CalculatedScaleParameterBase(CalculatedFloatParameter parameter) : base(parameter)
        {
        }

        protected Unit SpeedUnit { get; private set; }

        protected Unit PositionUnit { get; private set; }

        protected (double GearFactor, double RopeLengthFactor) GetGearFactorAndRopeLengthFactor(ICollection<IDeviceParameter> sourceParameters)
        {
            SpeedUnit = sourceParameters.OfType<SpeedUnitParameter>().LastOrDefault()?.Unit ?? SpeedUnit;
            PositionUnit = sourceParameters.OfType<PositionUnitParameter>().LastOrDefault()?.Unit ?? PositionUnit;

            var nominator = sourceParameters.OfType<GearRatioNominatorParameter>().LastOrDefault()?.Value ?? 1;
            var denominator = sourceParameters.OfType<GearRatioDenominatorParameter>().LastOrDefault()?.Value ?? 1;
            var hasGears = sourceParameters.OfType<HasGearsParameter>().LastOrDefault()?.ActualStateFlag is HasGearsParameter.States.WithGears;
            var gearFactor = !hasGears ? 1 : nominator == 0 ? 0 : (double)denominator / nominator;

            var winch = sourceParameters.OfType<HasWinchParameter>().LastOrDefault()?.ActualStateFlag;
            var circumference = sourceParameters.OfType<WinchCircumferenceParameter>().LastOrDefault()?.ScaledValue ?? 0;
            var ropeLength = winch is null or HasWinchParameter.States.WithoutWinch ? 0 : circumference;
            return (gearFactor, ropeLength);
        }
    }
}
