using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// A further type of the connected sensor within its sensor type class (e.g. the RTD type).
    /// </summary>
    public interface IAdditionalTypeParameter : INumericParameter
    {
    }
}
