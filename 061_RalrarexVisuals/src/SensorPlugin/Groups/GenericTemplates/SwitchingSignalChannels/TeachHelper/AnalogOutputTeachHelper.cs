/*
 * Teaches an analog output position from a measured source value. The inputs are checked in a
 * fixed order: null arguments throw, then the signal source, a missing (NaN) measurement and the
 * lower and upper bounds. Each of the later checks sends one error notification and returns. If
 * every check passes, the teach command is sent and the target parameter is refreshed. Success is
 * judged only by whether the parameter's value changed.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;

public class AnalogOutputTeachHelper
{
    public const string TeachFailedTitle = "Teach failed";
    public const string TeachFinishedTitle = "Teach finished";

    public const string WrongSignalMessage = "Teach is only available for active distance signal.";

    public const string NoValueMessage = "Distance measurement value is not available.\nPosition has not been taught.";
    /// <summary>
    /// Shown when the source value is below minValue.
    /// </summary>
    public const string LowMaxValueMessage = "Maximum distance cannot be smaller than minimum distance";
    /// <summary>
    /// Shown when the source value is above maxValue.
    /// </summary>
    public const string HighMinValueMessage = "Minimum distance cannot be greater than maximum distance";

    public const string TeachFailedMessage = "Position has not been taught.";
    public const string TeachSuccessfulMessage = "Position has been taught successfully.";


    private readonly INotificationService _notificationService;

    public AnalogOutputTeachHelper(INotificationService notificationService)
    {
        _notificationService = notificationService;
    }

    /// <summary>
    /// The defaults are the long range converted to double, so without explicit bounds the range
    /// checks reject only values outside that range, such as infinities.
    /// </summary>
    public void TeachAnalogOutput(IDeviceCommand teachCommand, ILongParameter targetParameter,
        IMdcSourceParameter mdcSourceParameter, double sourceValue,
        double minValue = long.MinValue,
        double maxValue = long.MaxValue)
    {
        if (teachCommand == null)
        {
            throw new ArgumentNullException(nameof(teachCommand));
        }

        if (targetParameter == null)
        {
            throw new ArgumentNullException(nameof(targetParameter));
        }

        // A null source parameter skips the signal check entirely; only a supplied one must have a
        // distance signal active.
        if (mdcSourceParameter != null && !mdcSourceParameter.IsDistanceOrDistance1Active())
        {
            NotifyError(WrongSignalMessage);
            return;
        }

        if (IsInvalidMeasurementValue(sourceValue))
        {
            NotifyError(NoValueMessage);
            return;
        }

        // Example: with minValue 10 and sourceValue 8, the teach stops here with
        // LowMaxValueMessage and no command is sent.
        if (sourceValue < minValue)
        {
            NotifyError(LowMaxValueMessage);
            return;
        }

        if (sourceValue > maxValue)
        {
            NotifyError(HighMinValueMessage);
            return;
        }

        // The value is captured before the command so it can be compared afterwards. If the
        // parameter held 500 and still reads 500, the teach is reported as failed, even when the
        // taught position equals the old one.
        var parameterValue = targetParameter.Value;

        teachCommand.SendCommand();
        // The parameter is refreshed after the synchronous send so that Value reflects the state
        // after the command when it is compared.
        targetParameter.ForceUpdate();

        if (parameterValue != targetParameter.Value)
        {
            NotifySuccess(TeachSuccessfulMessage);
        }
        else
        {
            NotifyError(TeachFailedMessage);
        }
    }

    private void NotifySuccess(string message)
    {
        _notificationService.NotifySuccess(TeachFinishedTitle, message, new DisplayOptions());
    }

    private void NotifyError(string message)
    {
        _notificationService.NotifyError(TeachFailedTitle, message, new DisplayOptions());
    }

    /// <summary>
    /// Only NaN counts as invalid; zero and negative values pass this check.
    /// </summary>
    private static bool IsInvalidMeasurementValue(double value)
    {
        return double.IsNaN(value);
    }
}
