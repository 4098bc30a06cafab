using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Tells the user when the parameter shown by a group component runs into an error (a read or a
/// write the device refused). One handler serves one parameter; Dispose releases its
/// subscription.
/// </summary>
public sealed class ParameterNotificationHandler : IDisposable
{
    private readonly IDeviceParameter _parameter;
    private readonly INotificationService _notificationService;

    public ParameterNotificationHandler(IDeviceParameter parameter, INotificationService notificationService)
    {
        _parameter = parameter;
        _notificationService = notificationService;
        _parameter.VariableStateChanged += Parameter_VariableStateChanged;
    }

    public void Dispose()
    {
        _parameter.VariableStateChanged -= Parameter_VariableStateChanged;
    }

    private void Parameter_VariableStateChanged(object? sender, IVariableState state)
    {
        if (state is not IVariableErrorState errorState)
            return;

        _notificationService.NotifyWarning(_parameter.Title, errorState.ErrorText);
    }
}
