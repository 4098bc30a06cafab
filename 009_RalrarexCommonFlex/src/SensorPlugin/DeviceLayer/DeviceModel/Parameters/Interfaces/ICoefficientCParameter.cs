using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// Temperature correction coefficient c.
    /// </summary>
    public interface ICoefficientCParameter : IFloatParameter
    {
    }
}
