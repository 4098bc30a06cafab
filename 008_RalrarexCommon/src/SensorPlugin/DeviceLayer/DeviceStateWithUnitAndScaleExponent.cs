/*
 * A unit state with a power-of-ten scale. ScaleFactor is 10 raised to ScaleExponent, cast to
 * float: exponent -3 gives 0.001 and 2 gives 100. Exponents above 38 exceed the float range and
 * become infinity.
 */
using System;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class DeviceStateWithUnitAndScaleExponent : DeviceState
    {
        public DeviceStateWithUnitAndScaleExponent(long value, Unit flag, long scaleExponent) : base(value, flag, flag.GetDescription())
        {
            ScaleExponent = scaleExponent;
        }

        public Unit Unit => Flag?.ToUnit() ?? Unit.None;

        public float ScaleFactor => (float)Math.Pow(10, ScaleExponent);

        public long ScaleExponent { get; }
    }
}
