using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    /// <summary>
    /// The HART loop current mode of the sensor, chosen from its states.
    /// </summary>
    public interface ILoopCurrentModeParameter : ILongParameter
    {
    }
}
