using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The base resistance of the RTD sensor connected to the transmitter (R0, as in Pt100).
    /// </summary>
    public interface IRtdBaseValueParameter : ILongParameter
    {
    }
}
