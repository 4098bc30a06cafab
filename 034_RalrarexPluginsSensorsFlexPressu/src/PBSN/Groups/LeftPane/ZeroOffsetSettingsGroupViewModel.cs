/*
 * Shows the left-pane zero offset group: a text box for the calculated zero offset pressure, an
 * Acquire button that runs auto zero, and a toggle for the automatically adjusted parameter.
 * IsGroupAssociatedWith stores the ModBusSensor behind the item, and AutoZeroPressed later uses it
 * to power-cycle and re-read variables. Acquire first asks for confirmation. It then runs the
 * procedure as a background task that stops cyclic updates, sends the command, may power-cycle,
 * reads the variables back and restarts updates. Progress, completion and faults are reported
 * through notifications.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Plugins.Sensors.Flex.Pressure.Help;
using Ralrarex.Common.Flex.Devices.ModBus;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Commands;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Groups.LeftPane;

public class ZeroOffsetSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbsnDeviceModel>
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger.Create(nameof(ZeroOffsetSettingsGroupViewModel));

    private readonly INotificationService _notificationService;
    private readonly IWindowManager _windowManager;
    /// <summary>
    /// Holds the last ModBusSensor seen by IsGroupAssociatedWith; an item that is not one leaves
    /// the earlier value unchanged.
    /// </summary>
    private ModBusSensor _device;

    public ZeroOffsetSettingsGroupViewModel(IDeviceModelManager deviceModelManager,
        IWindowManager windowManager, INotificationService notificationService,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        _windowManager = windowManager;
        _notificationService = notificationService;
        helpTipServiceAllocator.Assign(this, HelpIds.ZeroOffsetSettings);
    }
    
    public override string DisplayName => "Zero Offset Settings";

    public override int SortingIndex => 2;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The sensor is recorded before the doc check, so it is stored even when the method
        // returns false for this doc.
        if (item.ItemModel is ModBusSensor newDevice)
        {
            _device = newDevice;
        }
            
        return doc is Docs.DocViewModelBase;
    }

    protected override void InitializeComponents()
    {
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(
            DeviceModel.GetParameter<CalculatedZeroOffsetPressureParameter>()));
            
        AddComponent(new DeviceGroupButtonViewModel("Acquire", AutoZeroPressed));

        AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(
            DeviceModel.GetParameter<CalculatedAutomaticallyAdjustedParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // These two parameters are the ones the text box and the toggle switch display.
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<CalculatedZeroOffsetPressureParameter>(),
            DeviceModel.GetParameter<CalculatedAutomaticallyAdjustedParameter>()
        };

        _parameterCollection = new ParameterCollection(parameters);
    }

    private async Task AutoZeroPressed()
    {
        // The command is fetched before the dialog, and the local DoAutoZero function captures it
        // along with progress.
        var autoZeroCommand = DeviceModel.GetCommand<AutoZeroCommand>();

        var dialogViewModel = new DialogViewModel("Auto zero correction",
            "Auto zero correction, have you applied the desired zero pressure value? (Ambient pressure)",
            DialogSize.Small);

        bool? result =
            await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);

        // Both a null result and false end the method with nothing sent; only an explicit true
        // continues.
        if (result.HasValue && result.GetValueOrDefault())
        {
            var progress = new StringProgress();

            var taskOptions = new TaskOptions("Performing auto zero", "This procedure may take a while.",
                progress);
            taskOptions.AddCompletionInfo("Auto zero completed", "Auto zero successfully executed.",
                notificationType: NotificationType.Info);
            taskOptions.AddFaultedInfo("Error while auto zero", "An error occurred while trying to execute auto zero procedure.",
                notificationType: NotificationType.Error);

            // Task.Run keeps the device work off the caller's thread. The same task goes to the
            // notification service, which uses taskOptions for progress, completion and fault
            // messages, and is awaited below.
            var task = Task.Run(DoAutoZero);

            _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));

            try
            {
                // Awaiting rethrows a failure from DoAutoZero. It then adds an explicit error
                // notification with the exception message and a logged warning to whatever the
                // service shows for the faulted task.
                await task;
            }
            catch (Exception exception)
            {
                _notificationService.NotifyError("Auto zero command failed", exception.Message,
                    new DisplayOptions(DisplayDuration.For30Seconds));
                
                Logger.Warning(exception, "Error during auto zero");
            }
                
            // The return comes before the local function, so DoAutoZero runs only through the
            // Task.Run delegate.
            return;

            async Task DoAutoZero()
            {
                // A null DeviceModel lets the task finish without sending anything, and that
                // counts as a successful completion.
                if (DeviceModel != null)
                {
                    progress.Report("Sending auto zero command...");
                    // Cyclic updates are paused for the command, power cycle and reads. The
                    // finally block below restarts them even when any of these steps throws.
                    DeviceModel.StopCyclicUpdate();
                    try
                    {
                    await autoZeroCommand.SendCommandAsync();

                    // A send that completes but leaves the command variable in an
                    // ErrorVariableState becomes an exception, so the task faults and its error
                    // text reaches the notification.
                    if (autoZeroCommand.Variable.State is ErrorVariableState state)
                    {
                        throw new Exception($"Auto zero command ended with error state: {state.ErrorText}");
                    }
                        
                    progress.Report("Reading all variables...");

                    if (_device.PowerCycleSupported)
                    {
                        progress.Report("Doing power cycle...");
                        // The power cycle starts 3000 ms (3 s) after the command has been sent.
                        await Task.Delay(3000);
                        await _device.DoPowerCycle();
                    }
                        
                    // Each of the sensor's variables is read again from the device before cyclic
                    // updates resume.
                    _device.Variables.ForEach(x => x.ReadFromDevice());
                    }
                    finally
                    {
                        DeviceModel?.StartCyclicUpdate();
                    }

                    // "Finished" is reported only when no step threw, after cyclic updates have
                    // been restarted.
                    progress.Report("Finished");
                }
            }
        }
    }
}
