/*
 * Describes a builder that holds a command's settings (title, numeric value, variable id and
 * whether the user is notified) and produces an IDeviceCommand from a command container and a
 * notification service.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder
{
public interface IDeviceCommandBuilder
{
    string Title { get; set; }

    ulong Value { get; set; }

    string VariableId { get; set; }

    bool WithUserNotify { get; set; }

    IParameterBuilderContainer ParameterBuilderContainer { get; set; }

    /// <summary>
    /// The check is keyed on a type argument, not an instance, so callers can ask it without
    /// building anything.
    /// </summary>
    bool IsBuilderOf<T>();

    IDeviceCommand Build(ICommandContainer commandContainer, INotificationService notificationService);

    void AddDependentParameter<TDependentType>() where TDependentType : IDeviceParameter;
}
}
