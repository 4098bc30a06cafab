/*
 * Builds the device-commands group in the left pane, shown only beside the flex data-acquisition
 * page, with one button that restores default parameter values. Pressing the button starts the
 * restore as a thread-pool task and hands that task to the notification service with start,
 * success and failure texts. It then awaits the task so that failures reach the logger. The
 * restore reads the needed parameters from the current device model, writes fixed values, picks
 * output limits by the flex output type and finally forces a refresh.
 */
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.LeftPane;

public class ResetGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
{
    private readonly INotificationService _notificationService;
    /// <summary>
    /// Per-class logger, used only for errors caught while awaiting the restore.
    /// </summary>
    private readonly ILogger _logger = Logger<ResetGroupViewModel>.Create();

    public ResetGroupViewModel(
        IDeviceModelManager deviceModelManager,
        INotificationService notificationService)
        : base(deviceModelManager)
    {
        _notificationService = notificationService;
    }

    public override string DisplayName => GroupTitles.DeviceCommands;
    public override int SortingIndex => 3;
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Ties the group to the flex data-acquisition page only, whatever the item.
        return doc is FlexDataAcquisitionParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(new DeviceGroupButtonViewModel("Restore defaults", RestoreFunctionWithNotification, null));
    }

    /// <summary>
    /// Any fault from the restore task is observed by the await and written to the log, so no
    /// exception leaves this handler. The faulted info handed to the notification service covers
    /// the same case.
    /// </summary>
    private async Task RestoreFunctionWithNotification()
    {
        try
        {
            // The task is already running before its options are built and passed to the
            // notification service.
            var restoreDefaultsTask = RestoreDefaults();
            var taskOptions = new TaskOptions("Restoring defaults", "Restoring default values of device...", null);
            taskOptions.AddCompletionInfo("Variables restored to default values.", null, null, NotificationType.Success);
            taskOptions.AddFaultedInfo("Restoring default values failed.", null, null, NotificationType.Error);
            _notificationService.Notify(restoreDefaultsTask, taskOptions);
            await restoreDefaultsTask;
        }
        catch (Exception e)
        {
            _logger.Error(e, "Auto zero failed.");
        }
    }

    private Task RestoreDefaults()
    {
        // Runs on the thread pool, so the parameter reads and writes do not block the caller.
        return Task.Run(() =>
        {
            var flexOutputType = DeviceModel.GetParameter<FlexOutputTypeParameter>();
            var refresh = DeviceModel.GetParameter<RefreshParameter>();
            var zeroPressureLevel = DeviceModel.GetParameter<ZeroPressureLevelParameter>();
            var pressureLowerLimit = DeviceModel.GetParameter<PressureLowerLimitParameter>();
            var pressureUpperLimit = DeviceModel.GetParameter<PressureUpperLimitParameter>();
            var outputLowerLimit = DeviceModel.GetParameter<OutputLowerLimitParameter>();
            var outputUpperLimit = DeviceModel.GetParameter<OutputUpperLimitParameter>();
            var outputAlarm = DeviceModel.GetParameter<OutputAlarmParameter>();
            var latching = DeviceModel.GetParameter<LatchingParameter>();

            zeroPressureLevel.Value = 10000;

            pressureLowerLimit.Value = 10000;
            pressureUpperLimit.Value = 50000;

            // The alarm value depends on whether the 20-to-4 mA state is active: 50000 for that
            // state and 10000 otherwise.
            if (flexOutputType.IsStateActive(FlexOutputTypeParameter.States.Analog20To4mA))
            {
                outputAlarm.Value = 50000;
            }
            else
            {
                outputAlarm.Value = 10000;
            }

            // Output limits follow the actual state flag, and a state not listed leaves both
            // limits unchanged. Example: Analog4To20mA sets lower 2 and upper 12, while
            // Analog20To4mA reverses them to 12 and 2.
            switch (flexOutputType.ActualStateFlag)
            {
                case FlexOutputTypeParameter.States.Analog20To4mA:
                    outputLowerLimit.Value = 12;
                    outputUpperLimit.Value = 2;
                    break;

                case FlexOutputTypeParameter.States.Analog4To20mA:
                    outputLowerLimit.Value = 2;
                    outputUpperLimit.Value = 12;
                    break;

                case FlexOutputTypeParameter.States.Analog0To10V:
                    outputLowerLimit.Value = 0;
                    outputUpperLimit.Value = 2;
                    break;

                case FlexOutputTypeParameter.States.Analog1To5V:
                    outputLowerLimit.Value = 1;
                    outputUpperLimit.Value = 5;
                    break;

                case FlexOutputTypeParameter.States.Analog0To5V:
                    outputLowerLimit.Value = 0;
                    outputUpperLimit.Value = 5;
                    break;

                case FlexOutputTypeParameter.States.Analog0_5To4_5V:
                    outputLowerLimit.Value = 1;
                    outputUpperLimit.Value = 5;
                    break;

                case FlexOutputTypeParameter.States.Analog0To2V:
                    outputLowerLimit.Value = 0;
                    outputUpperLimit.Value = 2;
                    break;
            }

            latching.Value = 0;

            // The refresh is forced last, after every value above has been written.
            refresh.ForceUpdate();
        });
    }
}
