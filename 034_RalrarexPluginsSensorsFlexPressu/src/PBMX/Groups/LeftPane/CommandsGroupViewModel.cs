/*
 * Provides a group with two buttons, auto zero and factory setting. Each button asks a yes/no
 * question in a dialog and, on yes, runs a device operation as a task handed to the notification
 * service, along with progress text and completion and fault messages. The factory reset stops
 * cyclic updates and then delegates to the device model. Auto zero runs on the thread pool: it
 * sends the command, checks the command variable's state, power-cycles the sensor when supported,
 * rereads every variable and then restarts cyclic updates. Exceptions are caught after the task is
 * awaited and logged, and auto zero also raises an error notification.
 */
using FactoryResetCommand = Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands.FactoryResetCommand;
using Ralrarex.Common.Devices.IoLink.Variables;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Devices.ModBus;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using Ralrarex.Common.Utils;
using MoreLinq;
using AutoZeroCommand = Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Commands.AutoZeroCommand;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Groups.LeftPane
{
  public class CommandsGroupViewModel : ShowWhenAllReadGroupViewModelBase<PbmxDeviceModel>
  { 
    private static readonly ILogger Logger = Common.Logging.Logger.Create(nameof(CommandsGroupViewModel));
    private readonly INotificationService _notificationService;
    private readonly IWindowManager _windowManager;

    /// <summary>
    /// Assigned only in IsGroupAssociatedWith, and only when the item is a ModBusSensor; the auto
    /// zero task reads PowerCycleSupported and Variables from it.
    /// </summary>
    private ModBusSensor _device;

    public CommandsGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, INotificationService notificationService)
      : base(deviceModelManager)
    {
      _windowManager = windowManager;
      _notificationService = notificationService;
    }

    public override string DisplayName => "Commands";
    public override int SortingIndex => 5;


    /// <summary>
    /// Returns true for any document deriving from Docs.DocViewModelBase whatever the item is; the
    /// item is checked only to capture the sensor as a side effect.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
      if (item.ItemModel is ModBusSensor device) _device = device;
      return doc is Docs.DocViewModelBase;
    }
 
    protected override void InitializeComponents()
    {
      AddGroupComponents();
    }

    /// <summary>
    /// Gathers the twelve range, zero, unit, signal limit, output and damping parameters of this
    /// group into the inherited _parameterCollection.
    /// </summary>
    protected override void SetupRelevantParameterCollection()
    {
      List<IDeviceParameter> parameters = new List<IDeviceParameter>
                {
                    DeviceModel.GetParameter<NominalHighPressureAdjustableParameter>(),
                    DeviceModel.GetParameter<NominalLowPressureAdjustableParameter>(),
                    DeviceModel.GetParameter<NominalHighPressureParameter>(),
                    DeviceModel.GetParameter<NominalLowPressureParameter>(),
                    DeviceModel.GetParameter<ZeroCorrectionPressureParameter>(),
                    DeviceModel.GetParameter<PressureRangeParameter>(),
                    DeviceModel.GetParameter<PressureUnitParameter>(),
                    DeviceModel.GetParameter<LowSignalRangeLimitParameter>(),
                    DeviceModel.GetParameter<UpperSignalRangeLimitParameter>(),
                    DeviceModel.GetParameter<AlarmOutputParameter>(),
                    DeviceModel.GetParameter<OutputSignalParameter>(),
                    DeviceModel.GetParameter<DampingTimeParameter>()
                  
                };
      _parameterCollection = new ParameterCollection(parameters);
    }

    private void AddGroupComponents()
    {
      AddComponent(new DeviceGroupButtonViewModel(
      "Auto zero",
         AutoZeroPressed, null));

      AddComponent(new DeviceGroupButtonViewModel(
      "Factory setting",
      FactorySettingPressed, null));
    }

    /// <summary>
    /// A yes answer starts the reset and reports it through the notification service; No, or
    /// closing the dialog, leaves the device untouched.
    /// </summary>
    private async Task FactorySettingPressed()
    {
      var factoryResetCommand = DeviceModel.GetCommand<FactoryResetCommand>();

      // The command title is lowercased into the question, so a title of "Factory Reset" reads
      // "execute the factory reset?".
      DialogViewModel dialogViewModel = new DialogViewModel("Attention", "Are you sure that you want to execute the " + factoryResetCommand.Title.ToLower() + "? Unsaved changes are lost!", DialogSize.Small, DefaultButtons.YesAndNo);
      bool? result = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);

      // A dismissed dialog yields null and is treated the same as No.
      if (result == null || result.Value == false)
        return;
      
      var progress = new StringProgress();
      var taskOptions = new TaskOptions("Resetting parameters", "This procedure may take a while.", progress);
      taskOptions.AddCompletionInfo("Factory reset completed", "The parameters has been reset successfully.");
      taskOptions.AddFaultedInfo("Error while factory reset", "An error occurred while trying to reset parameters.");

      // The async method runs up to its first await here, so cyclic updates are already stopped
      // before Notify receives the task.
      var task = ResetTask(progress);

      _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));

      // Failures are only logged here; the fault text for the user is the one registered on
      // taskOptions.
      try
      {
        await task;
      }
      catch (Exception ex)
      {
        Logger.Warning(ex, "Error during factory reset");
      }
    }


    /// <summary>
    /// Stops cyclic updates first, then awaits the device model's reset with the command and the
    /// progress sink; this method does not start them again.
    /// </summary>
    private async Task ResetTask(StringProgress progress)
    {
      DeviceModel.StopCyclicUpdate();

      await DeviceModel.PerformFactoryReset(progress, DeviceModel.GetCommand<FactoryResetCommand>());
    }



    private async Task AutoZeroPressed()
    {
      // Fetched before the dialog so the task closure below can send it.
      var autoZeroCommand = DeviceModel.GetCommand<AutoZeroCommand>();

      var dialogViewModel = new DialogViewModel("Auto zero correction", "Auto zero correction, have you applied the desired zero pressure value? (Ambient pressure)", DialogSize.Small, DefaultButtons.YesAndNo);
      var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);

      if (result != null && result.Value)
      {
        var progress = new StringProgress();
        var taskOptions = new TaskOptions("Performing auto zero", "This procedure may take a while.", progress);
        taskOptions.AddCompletionInfo("Auto zero completed", "Auto zero successfully executed.");
        taskOptions.AddFaultedInfo("Error while auto zero", "An error occurred while trying to execute auto zero procedure.");

        // Runs on the thread pool; if DeviceModel is null the task returns at once without sending
        // anything or touching cyclic updates.
        var task = Task.Run(async () =>
        {
          if (DeviceModel == null)
            return;

          progress.Report("Sending auto zero command...");
          DeviceModel.StopCyclicUpdate();
          try
          {
          await autoZeroCommand.SendCommandAsync();
          // A send that completes can still leave the variable in an error state; throwing here
          // skips the power cycle and reread, while the finally block still restarts cyclic
          // updates.
          if (autoZeroCommand.Variable.State is ErrorVariableState state)
            throw new Exception("Auto zero command ended with error state: " + state.ErrorText);

          progress.Report("Reading all variables...");
          
          // When a power cycle is supported, waits 3000 ms before triggering it.
          if (_device.PowerCycleSupported)
          {
            progress.Report("Doing power cycle...");
            await Task.Delay(3000);
            await _device.DoPowerCycle();
          }

          // Rereads every variable so the displayed values include the new zero. Cyclic updates
          // restart after this, or when a step throws.
          _device.Variables.ForEach(x => x.ReadFromDevice());
          }
          finally
          {
            DeviceModel?.StartCyclicUpdate();
          }

          // Reached only when no step above threw.
          progress.Report("Finished");
        });

        _notificationService.Notify(task, taskOptions, new DisplayOptions(DisplayDuration.For30Seconds));

        try
        {
          await task;
        }
        catch (Exception ex)
        {
          // Unlike the factory reset, a failure here also raises an explicit error notification
          // carrying the exception message.
          _notificationService.NotifyError("Auto zero command failed", ex.Message, new DisplayOptions(DisplayDuration.For30Seconds));
          Logger.Warning(ex, "Error during auto zero");
        }
      }
    }
  }
}
