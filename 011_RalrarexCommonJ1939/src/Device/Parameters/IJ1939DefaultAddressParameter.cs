using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.J1939.Device.Parameters
{
    /// <summary>
    /// The address the device claims when it starts.
    /// </summary>
    public interface IJ1939DefaultAddressParameter : ILongParameter
    {
    }
}
