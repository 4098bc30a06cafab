/*
 * Groups the five parameters of one speed monitor, upper and lower limit, hysteresis, polarity and
 * delay, so they can be handed around together; every property can be set freely.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents
{
    public class SpeedMonitorParameterSet
    {
        public ISpeedUpperLimitParameter UpperLimitParameter { get; set; }

        public ISpeedLowerLimitParameter LowerLimitParameter { get; set; }

        public ISpeedHysteresisParameter SpeedHysteresisMaxParameter { get; set; }

        public IPolarityParameter InvertParameter { get; set; }

        public ISpeedDelayParameter DelayParameter { get; set; }
    }
}
