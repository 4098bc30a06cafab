/*
 * Creates a command from title, value and variable id; notifyUser defaults to true.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

public interface IDeviceCommandFactory
{
    IDeviceCommand Create(string title, ulong value, string variableId, bool notifyUser = true);
}
