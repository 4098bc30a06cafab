/*
 * A unit state that also carries a scaling factor, an offset and a numeric limiter. The title
 * always comes from the unit's description, and Unit converts the stored flag back, giving
 * Unit.None when the flag is null.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class DeviceStateWithProperties : DeviceState
    {
        public DeviceStateWithProperties(long value, Unit flag, double factor, double offset, INumericLimiter limiter): base(value, flag, flag.GetDescription())
        {
            Factor = factor;
            Offset = offset;
            Limiter = limiter;
        }

        public double Factor { get; }

        public double Offset { get; }

        public INumericLimiter Limiter { get; }

        public Unit Unit => Flag?.ToUnit() ?? Unit.None;
    }
}
