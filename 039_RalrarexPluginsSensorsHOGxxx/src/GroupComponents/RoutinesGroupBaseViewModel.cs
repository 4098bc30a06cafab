/*
 * Base for device group view models that run device routines and report the outcome to the user.
 * ExecuteRoutine passes the routine id, argument bytes and a timeout value of 2000 to the model's
 * DeviceRoutineService, then shows a success or error notification lasting 10 seconds. Exceptions
 * are logged as warnings and shown as an error that names the id.
 */
using System;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Sdl.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents
{
    public abstract class RoutinesGroupBaseViewModel : DeviceGroupBaseViewModel<HOGxxxDeviceModelBase>
    {
        protected static readonly ILogger _logger = Logger<RoutinesGroupBaseViewModel>.Create();

        private const string StoreSuccessMessage = "Data was successfully stored on device.";
        private const string StoreErrorMessage = "Could not store data on device.";
        private const string LoadSuccessMessage = "Data was successfully loaded from device.";
        private const string LoadErrorMessage = "Could not load data from device.";

        protected readonly INotificationService _notificationService;

        protected RoutinesGroupBaseViewModel(IDeviceModelManager deviceModelManager, INotificationService notificationService)
            : base(deviceModelManager)
        {
            _notificationService = notificationService;
        }

        /// <summary>
        /// Without args a two-byte zero array is sent. The id 65282 selects the store texts, every
        /// other id the load texts.
        /// </summary>
        protected void ExecuteRoutine(HogRoutines routine, byte[] args = null)
        {
            ushort value = (ushort)routine;
            var routineService = DeviceModel.GetService<DeviceRoutineService>();
            var arg = args ?? new byte[2];
            string successMessage;
            string errorMessage;

            if (value == 65282)
            {
                successMessage = StoreSuccessMessage;
                errorMessage = StoreErrorMessage;
            }
            else
            {
                successMessage = LoadSuccessMessage;
                errorMessage = LoadErrorMessage;
            }
            try
            {
                var res = routineService.ExecuteRoutine(value, arg, 2000);
                // Only a reply of exactly one zero byte counts as success; an empty or longer
                // reply, or a single nonzero byte, is reported as an error.
                if (res.Length == 1 && res[0] == 0)
                {
                    _notificationService.NotifySuccess("Success", successMessage, new DisplayOptions(DisplayDuration.For10Seconds));
                }
                else
                {
                    _notificationService.NotifyError("Error", errorMessage, new DisplayOptions(DisplayDuration.For10Seconds));
                }
            }
            catch (Exception ex)
            {
                // Failures end here rather than being rethrown, so callers get no signal beyond
                // the log entry and the notification.
                _logger.Warning(ex, $"Routine with id {value} failed");
                _notificationService.NotifyError("Error", $"There was an error while executing the command for id {value}", new DisplayOptions(DisplayDuration.For10Seconds));
            }
        }
    }
}
