using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// Day of the configuration date.
    /// </summary>
    public interface IUserDateDayParameter : ILongParameter
    {
    }
}
