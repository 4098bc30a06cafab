namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
    /// <summary>
    /// Builder for string parameters; it carries only what every parameter builder carries.
    /// </summary>
    public interface IStringParameterBuilder : IDeviceParameterBuilder
    {
    }
}
