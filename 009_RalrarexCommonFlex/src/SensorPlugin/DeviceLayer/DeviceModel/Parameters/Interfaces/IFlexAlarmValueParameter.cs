using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The current the analog output drives when the transmitter reports an alarm (a sensor break).
    /// </summary>
    public interface IFlexAlarmValueParameter : ILongParameter
    {
    }
}
