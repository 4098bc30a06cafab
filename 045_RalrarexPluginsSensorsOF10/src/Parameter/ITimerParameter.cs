using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter
{
    /// <summary>
    /// Key shared by the two timer value parameters.
    /// </summary>
    public interface ITimerParameter : ILongParameter
    {
    }
}
