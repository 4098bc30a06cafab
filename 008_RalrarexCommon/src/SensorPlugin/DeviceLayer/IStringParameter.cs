/*
 * String parameter whose GetMaxLength reports a maximum length as an int.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IStringParameter : IDeviceParameter
    {
        string Value { get; set; }

        int GetMaxLength();
    }
}
