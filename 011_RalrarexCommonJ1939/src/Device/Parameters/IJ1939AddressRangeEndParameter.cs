using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.J1939.Device.Parameters
{
    /// <summary>
    /// The highest address the device may claim.
    /// </summary>
    public interface IJ1939AddressRangeEndParameter : ILongParameter
    {
    }
}
