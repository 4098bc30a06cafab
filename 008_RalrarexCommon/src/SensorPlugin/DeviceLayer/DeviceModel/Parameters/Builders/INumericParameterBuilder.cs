using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders
{
    /// <summary>
    /// Builder for numeric parameters; unit, factor, offset, number format and limiter set here
    /// are copied onto the built parameter.
    /// </summary>
    public interface INumericParameterBuilder : IDeviceParameterBuilder, IHaveNumericParameterProperties
    {
    }
}
