/*
 * Creates commands from a title, a value and a variable id; notifyUser defaults to true.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IDeviceCommandFactory
    {
        IDeviceCommand Create(string title, ulong value, string variableId, bool notifyUser = true);
    }
}
