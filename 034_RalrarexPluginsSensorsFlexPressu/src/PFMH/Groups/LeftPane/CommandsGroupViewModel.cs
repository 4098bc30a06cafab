/*
 * Provides a device group of four command buttons for a pressure sensor (one-point trim, two-point
 * trim, auto zero and factory setting), each wired to a handler in this class. The trims show
 * dialogs that display the live pressure readout beside an input box. They then compute an offset,
 * and for two points also a gain, with PointTrimCalculations and write the results into device
 * parameters. Auto zero and factory reset ask for confirmation first, then run their device work
 * on a background task whose progress and outcome go to the notification service. Auto zero relies
 * on _device, which is set only once IsGroupAssociatedWith has accepted a FlexComSensor item.
 */
using Ralrarex.Common.PluginInterfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.Flex.Devices.FlexCom;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Commands;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Caliburn.Micro;
using MoreLinq;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane.Dialog;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Groups.LeftPane
{
    public class CommandsGroupViewModel : ShowWhenAllReadGroupViewModelBase<PfmhDeviceModel>
    {
        private static readonly ILogger Logger = Common.Logging.Logger.Create(nameof(CommandsGroupViewModel));

        /// <summary>
        /// These are the bounds for the gain from a two-point trim. A computed gain of 1.25, for
        /// example, aborts the trim before any parameter is written.
        /// </summary>
        private const double MinRange = 0.800f;
        private const double MaxRange = 1.200f;

        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// IsGroupAssociatedWith captures this sensor, and auto zero uses it for the power cycle
        /// and the variable reread. It stays null until an association succeeds.
        /// </summary>
        private FlexComSensor _device;

        public CommandsGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager,
            INotificationService notificationService) : base(deviceModelManager)
        {
            _windowManager = windowManager;
            _notificationService = notificationService;
        }

        public override string DisplayName => GroupTitles.DeviceCommands;
        public override int SortingIndex => 4;

        /// <summary>
        /// Accepts only docs derived from DocViewModelBase whose item model is a FlexComSensor. As
        /// a side effect it stores that sensor in _device, so the most recently accepted item is
        /// the one auto zero acts on.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (!(doc is Docs.DocViewModelBase))
                return false;

            if (item.ItemModel is not FlexComSensor deviceData) return false;

            _device = deviceData;
            return true;
        }

        protected override void InitializeComponents()
        {
            AddGroupComponents();
        }

        /// <summary>
        /// The group's parameter collection is the pressure and temperature unit parameters. The
        /// trim input boxes take their unit from the same pressure unit parameter.
        /// </summary>
        protected override void SetupRelevantParameterCollection()
        {
            var parameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<PressureUnitParameter>(),
                DeviceModel.GetParameter<TemperatureUnitParameter>(),
            };

            _parameterCollection = new ParameterCollection(parameters);
        }

        private void AddGroupComponents()
        {
            // Button captions are fixed strings. Each handler is async and catches its own errors,
            // so failures end up as notifications or log entries rather than escaping the button.
            AddComponent(new DeviceGroupButtonViewModel("1 point trim", OnePointTrimPressed));
            AddComponent(new DeviceGroupButtonViewModel("2 point trim", TwoPointTrimPressed));
            AddComponent(new DeviceGroupButtonViewModel("Auto zero", AutoZeroPressed));
            AddComponent(new DeviceGroupButtonViewModel("Factory setting", FactorySettingPressed));
        }

        private async Task FactorySettingPressed()
        {
            var resetCommand = DeviceModel.GetCommand<FactoryResetCommand>();
            var dialog = new DialogViewModel("Attention",
                $"Are you sure that you want to execute the {resetCommand.Title.ToLower()}? \nAll pending changes will be reset!",
                DialogSize.Small, DefaultButtons.YesAndNo);
            var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
            // A null dialog result is treated the same as No, and both cancel the reset.
            if (result == null || !result.Value)
                return;

            var progress = new StringProgress();
            var options = new TaskOptions("Resetting parameters", "This procedure may take a while.", progress);
            options.AddCompletionInfo("Factory reset completed", "The parameters has been reset successfully.");
            options.AddFaultedInfo("Error while factory reset",
                "An error occurred while trying to reset parameters.");

            // Pending edits are discarded before the reset runs, in that order. If DeviceModel is
            // null when the task runs, the task completes without doing anything.
            var resetTask = Task.Run(async () =>
            {
                if (DeviceModel != null)
                {
                    await DeviceModel.ResetPendingChanges();
                    await DeviceModel.PerformFactoryReset(progress, resetCommand);
                }
            });

            // The notification service receives the task itself and shows the progress, completion
            // or fault text from options. Awaiting it afterwards only catches the exception, so it
            // is logged as a warning instead of escaping the handler.
            _notificationService.Notify(resetTask, options, new DisplayOptions());
            try
            {
                await resetTask;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error during factory reset");
            }
        }

        private async Task AutoZeroPressed()
        {
            var autoZeroCommand = DeviceModel.GetCommand<AutoZeroCommand>();
            // Only devices whose measurement type title equals "Relative" exactly (a
            // case-sensitive comparison) may auto zero. Others get an error notification and never
            // see the confirmation dialog.
            if (!DeviceModel.GetParameter<MeasurementTypeParameter>().ActualStateTitle.Equals("Relative"))
            {
                _notificationService.NotifyError("Auto zero not available",
                    "Auto zero function can only be applied to relative devices", new DisplayOptions(), null);
                return;
            }

            var dialog = new DialogViewModel("Attention",
                $"Are you sure that you want to execute the {autoZeroCommand.Title.ToLower()}? \nAll pending changes will be reset!",
                DialogSize.Small, DefaultButtons.YesAndNo);
            var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
            if (result == null || !result.Value)
                return;

            var progress = new StringProgress();
            var options = new TaskOptions("Performing auto zero", "This procedure may take a while.", progress);
            options.AddCompletionInfo("Auto zero completed", "Auto zero successfully executed.");
            options.AddFaultedInfo("Error while auto zero",
                "An error occurred while trying to execute auto zero procedure.");

            var taskResult = Task.Run(async () =>
            {
                if (DeviceModel != null)
                {
                    progress.Report("Resetting pending changes...");
                    await DeviceModel.ResetPendingChanges();
                    progress.Report("Sending auto zero command...");
                    // Once cyclic updates are stopped, the finally block below restarts them on
                    // every path, whether the command, power cycle or reread succeeds or throws.
                    DeviceModel.StopCyclicUpdate();
                    try
                    {
                    await autoZeroCommand.SendCommandAsync();

                    // When the sensor supports power cycling, a 3000 ms pause comes before the
                    // power cycle. Otherwise the variables are reread right after the command.
                    if (_device.PowerCycleSupported)
                    {
                        progress.Report("Doing power cycle...");
                        await Task.Delay(3000);

                        await _device.DoPowerCycle();
                    }

                    progress.Report("Reading all variables...");
                    _device.Variables.ForEach(x => x.ReadFromDevice());
                    }
                    finally
                    {
                        // Cyclic updates resume even if the command or power cycle throws.
                        DeviceModel?.StartCyclicUpdate();
                    }
                    // This is reached only when nothing above threw. A failure skips this report
                    // and faults the task, which the notification shows as the fault info.
                    progress.Report("Finished");
                }
            });
            _notificationService.Notify(taskResult, options, new DisplayOptions());

            try
            {
                await taskResult;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, $"Error during auto zero");
            }
        }

        private async Task TwoPointTrimPressed()
        {
            try
            {
                // This trim uses the scaled readout and the plain pressure range limiter, while
                // the one-point trim uses the user-scaled readout and the user range.
                var pressureReadOutParameter = DeviceModel.GetParameter<PressureReadOutScaledCalculatedParameter>();
                var offsetParameter = DeviceModel.GetParameter<AutoAdjustBetaCalculatedFloatParameter>();
                var gainParameter = DeviceModel.GetParameter<AutoAdjustAlphaParameter>();

                var inputPressureUiParameter = CreateInputPressureUiParameter("Desired pressure reading 1", false);
                var result = await Show2PointTrimDialog(pressureReadOutParameter, inputPressureUiParameter,
                    "Add pressure at the low point in 2-point trim.\n" +
                    "Wait 5 sec. and enter the correct pressure.");
                if (result == null || !result.Value)
                    return;

                // Value counts thousandths, matching the Factor of 0.001, so a stored 1234 gives
                // 1.234. The readout's ScaledValue is sampled only after OK, so the reading taken
                // is the one current when the dialog closes.
                var desiredPressure1 = inputPressureUiParameter.Value / 1000d;
                var pressure1 = pressureReadOutParameter.ScaledValue;

                // A fresh input parameter is created for the second point, so the first entry is
                // not carried into the high-point dialog.
                inputPressureUiParameter = CreateInputPressureUiParameter("Desired pressure reading 2", false);
                result = await Show2PointTrimDialog(pressureReadOutParameter, inputPressureUiParameter,
                    "Add pressure at the high point in 2-point trim.\n" +
                    "Wait 5 sec. and enter the correct pressure.");
                if (result == null || !result.Value)
                    return;

                var desiredPressure2 = inputPressureUiParameter.Value / 1000d;
                var pressure2 = pressureReadOutParameter.ScaledValue;

                // Both measured readings and both desired values feed the calculation, which
                // returns an offset and a gain together.
                PointTrimCalculations.Calculate2PointTrim(pressure1, pressure2, desiredPressure1, desiredPressure2,
                    out var offset, out var gain);

                // Throwing here lands in the catch below, so an out-of-range gain leaves both
                // offset and gain unchanged and shows the message to the user.
                if (gain < MinRange || gain > MaxRange)
                {
                    throw new Exception($"Value of {gain} is out of range for AutoAdjustBeta (Gain) parameter");
                }

                offsetParameter.ScaledValue = offset;
                gainParameter.ScaledValue = gain;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing parameter or the gain check, is logged as an
                // error and shown as a notification containing the exception message. Nothing is
                // rethrown.
                Logger.Error(ex, "Execution of 2 Point Trim failed");
                _notificationService.NotifyError("2 point trim failed",
                    "2 point trim failed with following message: " +ex.Message, null, null);
            }
        }

        /// <summary>
        /// Shows one trim step (help text, live readout and input box) in an OK/Cancel dialog and
        /// returns the dialog result unchanged. Callers treat null like Cancel.
        /// </summary>
        private async Task<bool?> Show2PointTrimDialog(PressureReadOutScaledCalculatedParameter pressureReadOutParameter, LongUiParameter inputPressureUiParameter, string helpText)
        {
            var content = new List<IScreen>
            {
                new DeviceGroupTextViewModel(helpText),
                new DeviceGroupTextAndTextBlockParameterNumericViewModel(pressureReadOutParameter),
                new DeviceGroupTextAndTextBoxViewModel(inputPressureUiParameter)
            };
            var commandViewModel = new FlexCommandViewModel(content);

            var dialog = new DialogViewModel("2 Point Trim", commandViewModel, DialogSize.Small, DefaultButtons.OkAndCancel);
            var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
            return result;
        }

        private async Task OnePointTrimPressed()
        {
            try
            {
                // The one-point trim reads the user-scaled pressure and limits the input with the
                // user pressure range, since the flag passed below is true.
                var pressureReadOutParameter =
                    DeviceModel.GetParameter<PressureReadOutScaledUserCalculatedParameter>();
                var offsetParameter = DeviceModel.GetParameter<AutoAdjustBetaCalculatedFloatParameter>();

                var inputPressureUiParameter =
                    CreateInputPressureUiParameter("Desired pressure reading", true);
                var content = new List<IScreen>
                {
                    new DeviceGroupTextViewModel(
                        "Add pressure for offset-trim. Wait 5 sec and enter the correct pressure.\n"),
                    new DeviceGroupTextAndTextBlockParameterNumericViewModel(pressureReadOutParameter),
                    new DeviceGroupTextAndTextBoxViewModel(inputPressureUiParameter)
                };

                var commandViewModel = new FlexCommandViewModel(content);
                var dialog = new DialogViewModel("1 Point Trim", commandViewModel, DialogSize.Small,
                    DefaultButtons.OkAndCancel);
                var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
                if (result == null || !result.Value)
                    return;

                // The existing gain is read after OK and passed into the one-point calculation, so
                // only the offset parameter changes.
                var gain = DeviceModel.GetParameter<AutoAdjustAlphaParameter>().ScaledValue;
                var desired = inputPressureUiParameter.Value / 1000d;
                var current = pressureReadOutParameter.ScaledValue;

                var offset = PointTrimCalculations.Calculate1PointTrim(desired, current, gain);

                offsetParameter.ScaledValue = offset;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Execution of 1 point trim failed");
                _notificationService.NotifyError("1 point trim failed",
                    "1 point trim failed with following message: " + ex.Message, null, null);
            }
        }

        /// <summary>
        /// Builds an empty input field showing three decimals in the device's pressure unit. The
        /// flag selects whether the allowed range comes from the user pressure range parameter or
        /// the plain pressure range parameter.
        /// </summary>
        private LongUiParameter CreateInputPressureUiParameter(string title, bool isUserPressureValue)
        {
            var inputPressureUiParameter = new LongUiParameter
            {
                Factor = 0.001,
                Value = 0,
                NumberFormat = NumberFormat.ThreeDecimal,
                UnitProvidingParameter = DeviceModel.GetParameter<PressureUnitParameter>(),
                Title = title
            };

            if (!isUserPressureValue)
            {
                inputPressureUiParameter.LimiterProvidingParameter =
                    DeviceModel.GetParameter<DesiredPressureRangeCalculatedFloatParameter>();
            }
            else
            {
                inputPressureUiParameter.LimiterProvidingParameter =
                    DeviceModel.GetParameter<DesiredUserPressureRangeCalculatedFloatParameter>();
            }

            return inputPressureUiParameter;
        }
    }
}
