/*
 * Shows the RTD input settings group for a temperature device in the monitoring and
 * parametrization documents, visible only while the sensor type class parameter is in its RTD
 * state. Subscriptions to the type class, temperature unit and RTD sensor type parameters drive
 * the group's visibility, the RTD base value label and the clamping of the lower and upper range
 * values to a calculated limiter. The connection settings section adds a 2-wire auto compensation
 * flow. It asks for confirmation, then runs a background task that shows a blocking dialog, sends
 * the start command, polls the ongoing-status parameter until it turns false or 20 seconds pass,
 * and reports the measured cable resistance. A notification tracks that task, and an
 * AutoResetEvent links the polling handler to the waiting background thread.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization
{
    public class RtdInputGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>
    {
        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<RtdInputGroupViewModel>.Create();
        /// <summary>
        /// Starts unsignalled; WaitStatusParam_ValueChanged sets it when the device reports that
        /// compensation has finished, and the WaitOne in CalculateMeasuredResistance consumes the
        /// signal, which returns the event to unsignalled automatically.
        /// </summary>
        private readonly AutoResetEvent _resetEvent = new AutoResetEvent(false);
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Kept so SensorTypeParam_ValueChanged can rewrite the base value label; it stays null
        /// until AddRtdSection finds both the base value and sensor type parameters.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _rtdBaseValueVm;
        /// <summary>
        /// Non-null only between AddRtdSection and DisposeDeviceGroupContainersAndComponents;
        /// UpdateTemperatureParameterValues relies on that to skip clamping while the RTD
        /// components are absent.
        /// </summary>
        private ISensorTypeRtdParameter _sensorTypeParam;
        private ITemperatureLrvParameter _temperatureLrvParameter;
        private IFlexTemperatureUnitParameter _temperatureUnitParameter;
        private ITemperatureUrvParameter _temperatureUrvParameter;
        private ISensorTypeClassParameter _typeClassParameter;
        /// <summary>
        /// Resolved on the first auto compensation run and reused by later runs.
        /// </summary>
        private IWireCompensationOngoingParameter _waitStatusParam;

        public RtdInputGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, INotificationService notificationService) : base(
            deviceModelManager)
            {
                _windowManager = windowManager;
                _notificationService = notificationService;
            }

        public override string DisplayName => GroupTitles.InputSettings;
        public override int SortingIndex => 3;

        /// <summary>
        /// The item argument is ignored; only the document type decides the association.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is MonitoringDocViewModel
                or ParametrizationDocViewModel;

        /// <summary>
        /// Detaches the two handlers attached in InitializeDeviceGroupComponents so the parameters
        /// no longer call into this instance after disposal.
        /// </summary>
        public override void Dispose()
        {
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            _temperatureUnitParameter.UnsubscribeValueChanged(TemperatureUnitParameter_ValueChanged);
            base.Dispose();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without a sensor type class parameter nothing is subscribed or built, and the group
            // stays uninitialized.
            if (!DeviceModel.HasParameter<ISensorTypeClassParameter>())
            {return;}

            // Unsubscribing from the previous instance before replacing it keeps repeated
            // initialization from leaving handlers on old parameters or attaching duplicates.
            _typeClassParameter?.UnsubscribeValueChanged(TypeClassParameter_ValueChanged);
            _typeClassParameter = DeviceModel.GetParameter<ISensorTypeClassParameter>();
            _typeClassParameter.SubscribeValueChanged(TypeClassParameter_ValueChanged);
            _temperatureUnitParameter.UnsubscribeValueChanged(TemperatureUnitParameter_ValueChanged);
            _temperatureUnitParameter = DeviceModel.GetParameter<IFlexTemperatureUnitParameter>();
            _temperatureUnitParameter.SubscribeValueChanged(TemperatureUnitParameter_ValueChanged);

            // Parameters are cleaned up before the relevant collection is rebuilt from the current
            // device model.
            CleanUpParameters();

            SetupRelevantParameterCollection();

            // The subscriptions above stay active even when the class is not RTD, so a later
            // switch to RTD reaches TypeClassParameter_ValueChanged and builds the components
            // then.
            if (!_typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Rtd))
            {return;}

            Initialize();
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Collects every parameter this group shows or reads, including the calculated limiter
            // used for clamping, into the collection held by the base class.
            var parameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<IFlexTemperatureUnitParameter>(),
                DeviceModel.GetParameter<ISensorTypeRtdParameter>(),
                DeviceModel.GetParameter<ISensorTypeClassParameter>(),
                DeviceModel.GetParameter<IRtdBaseValueParameter>(),
                DeviceModel.GetParameter<IRtdConnectionTypeParameter>(),
                DeviceModel.GetParameter<IRtdCableResistanceParameter>(),
                DeviceModel.GetParameter<IRtdEnableWireBreakParameter>(),
                DeviceModel.GetParameter<ITemperatureLrvParameter>(),
                DeviceModel.GetParameter<ITemperatureUrvParameter>(),
                DeviceModel.GetParameter<CalculatedTemperatureLimiterParameter>(),
            };

            _parameterCollection = new ParameterCollection(parameters);
        }

        protected override void DisposeDeviceGroupContainersAndComponents()
        {
            _rtdBaseValueVm = null;

            // Dropping the sensor type subscription and reference stops label updates on the
            // discarded base value component and makes UpdateTemperatureParameterValues return
            // early.
            _sensorTypeParam?.UnsubscribeValueChanged(SensorTypeParam_ValueChanged);
            _sensorTypeParam = null;

            base.DisposeDeviceGroupContainersAndComponents();
        }

        protected override void InitializeComponents()
        {
            // Recomputed on each type class change, so the group hides when the class leaves RTD
            // and reappears when it returns.
            IsVisible = _typeClassParameter.IsStateActive(SensorTypeClassParameter.States.Rtd);

            // Components are built only when none exist, so returning to RTD reuses the existing
            // ones instead of adding duplicates.
            if (IsVisible && DeviceGroupComponents.None())
            {AddRtdSection();}
        }

        /// <summary>
        /// A unit change re-checks the range values against the current limiter.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateTemperatureParameterValues();
        }

        private void TypeClassParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Visibility and components are refreshed first, so a newly built RTD section has set
            // _sensorTypeParam before the clamping step checks it.
            InitializeComponents();
            UpdateTemperatureParameterValues();
        }

        private void AddRtdSection()
        {
            // The base value label needs the sensor type title, so this component is added only
            // when both parameters exist.
            if (DeviceModel.HasParameter<IRtdBaseValueParameter>() && DeviceModel.HasParameter<ISensorTypeRtdParameter>())
            {
                var rtdBaseValueParameter = DeviceModel.GetParameter<IRtdBaseValueParameter>();
                _sensorTypeParam?.UnsubscribeValueChanged(SensorTypeParam_ValueChanged);
                _sensorTypeParam = DeviceModel.GetParameter<ISensorTypeRtdParameter>();
                _sensorTypeParam.SubscribeValueChanged(SensorTypeParam_ValueChanged);
                _rtdBaseValueVm = AddComponent(new DeviceGroupTextAndTextBoxViewModel(rtdBaseValueParameter));
                // The label keeps only the text before the first comma of the sensor type title,
                // e.g. a title "A, B" gives "RTD type A:".
                _rtdBaseValueVm.DescriptionText = "RTD type " + FormatSensorTypeParamTitle(_sensorTypeParam.ActualStateTitle) + ":";
            }
            if (DeviceModel.HasParameter<ITemperatureLrvParameter>())
            {
                _temperatureLrvParameter = DeviceModel.GetParameter<ITemperatureLrvParameter>();
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(_temperatureLrvParameter));
            }
            if (DeviceModel.HasParameter<ITemperatureUrvParameter>())
            {
                _temperatureUrvParameter = DeviceModel.GetParameter<ITemperatureUrvParameter>();
                AddComponent(new DeviceGroupTextAndTextBoxViewModel(_temperatureUrvParameter));
            }
            if (DeviceModel.HasParameter<IRtdEnableWireBreakParameter>())
            {AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IRtdEnableWireBreakParameter>()));}

            // this will add the section after the group is already loaded
            Execute.OnUIThread(AddConnectionSettingsSection);
        }

        private void AddConnectionSettingsSection()
        {
            // The section is added before the parameter check, so a device lacking either
            // connection parameter still gets an empty Connection settings section.
            var section = AddSection(new DeviceGroupSectionViewModel("Connection settings"));

            if (!DeviceModel.HasParameter<IRtdConnectionTypeParameter>() ||
                !DeviceModel.HasParameter<IRtdCableResistanceParameter>())
                return;

            var rtdConnectionTypeParameter = DeviceModel.GetParameter<IRtdConnectionTypeParameter>();

            section.AddComponent(new DeviceGroupTextAndComboBoxViewModel(rtdConnectionTypeParameter));
            var cableResistanceVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRtdCableResistanceParameter>());
            // One condition instance is shared by the cable resistance field and the compensation
            // button, so both appear only while the connection type is in its Wire2 state.
            var connectionTypeVisibilityCondition = new StateVisibilityCondition(rtdConnectionTypeParameter, RtdConnectionTypeParameter.States.Wire2);
            cableResistanceVm.AddVisibilityCondition(connectionTypeVisibilityCondition);
            section.AddComponent(cableResistanceVm);

            var autoCompensateButtonVm = new DeviceGroupButtonViewModel("Auto compensate", AutoCompensateFunction);
            autoCompensateButtonVm.AddVisibilityCondition(connectionTypeVisibilityCondition);
            section.AddComponent(autoCompensateButtonVm);
        }

        private async Task AutoCompensateFunction()
        {
            // ConfirmProceed can yield null as well as false when the dialog is not accepted; "is
            // not true" treats both as a refusal.
            var proceed = await ConfirmProceed();
            if (proceed is not true) {return;}

            // Captured by the cancel-info lambda below, which is evaluated later, so the
            // notification can show the cancellation message set inside the background task.
            string cancelledDisplayMsg = null;
            DialogViewModel dialogToPreventUserInteraction = null;

            // The work runs off the UI thread because CalculateMeasuredResistance blocks for up to
            // 20 seconds while waiting for the device.
            var backgroundTask = Task.Run(async () =>
            {
                dialogToPreventUserInteraction = ShowDialogToPreventUserInteraction();

                try
                {
                    var successful = CalculateMeasuredResistance();
                    await dialogToPreventUserInteraction.TryCloseAsync();
                    // Clearing the reference after a successful close keeps the outer exception
                    // handler from closing the dialog a second time.
                    dialogToPreventUserInteraction = null;
                    if (successful)
                        await ConfirmApply();
                    else
                        await ConfirmFailed();
                }
                catch (TaskCanceledException e)
                {
                    cancelledDisplayMsg = e.Message;
                    // Rethrowing lets the task end as cancelled, which the notification reports
                    // with cancelledDisplayMsg; the outer catch then swallows the exception.
                    throw;
                }
            });

            var taskOptions = new TaskOptions("Auto compensation...",
                "Calculating 2 wire resistance value...");
            
            taskOptions.AddCompletionInfo("Auto compensation finished",
                "The auto compensation has been completed.");
            taskOptions.AddCanceledInfo(() => "Auto compensation not applied", () => cancelledDisplayMsg);
            taskOptions.AddFaultedInfo("Auto compensation failed",
                "Couldn't complete auto compensation due to an error.");

            // The notification observes the task and picks completion, cancellation or failure
            // text from its final state, with an infinite display duration requested.
            _notificationService.Notify(backgroundTask, taskOptions, new DisplayOptions(DisplayDuration.Infinite));

            try
            {
                await backgroundTask;
            }
            catch (TaskCanceledException) {}
            catch (Exception e)
            {
                // Any other failure is logged, and a blocking dialog that is still referenced,
                // because the exception came before its close, is closed here.
                Logger.Error(e, $"Exception during {nameof(AutoCompensateFunction)}");
                await (dialogToPreventUserInteraction?.TryCloseAsync() ?? Task.CompletedTask);
            }
        }

        private async Task<bool?> ConfirmProceed()
        {
            var proceedDialog = new DialogViewModel("Start 2-wire cable compensation?",
                "To start the automatic cable resistance calculation, short circuit the PT100 element and press 'Ok'.",
                DialogSize.Medium, DefaultButtons.OkAndCancel);

            return await _windowManager.ShowSelfClosingDialogAsync(this, proceedDialog);
        }

        private DialogViewModel ShowDialogToPreventUserInteraction()
        {
            // The dialog gets both a one-minute timed deactivation and this view model as
            // deactivation sources; one minute is well beyond the 20-second device wait.
            var autoClose = new TimedDeactivate(TimeSpan.FromMinutes(1));
            var deactivates = new IDeactivate[] {autoClose, this};

            var dialogToPreventUserInteraction = new DialogViewModel("Auto compensation in progress...",
                "Running auto compensation. This may take some time.", DialogSize.Medium, DefaultButtons.Ok)
            {
                DisableClosingFromUi = true
            };

            // BeginOnUIThread queues the display without waiting, so the background task receives
            // the dialog object at once and can close it later; DisableClosingFromUi keeps the
            // user from dismissing it meanwhile.
            Execute.BeginOnUIThread(() =>
                    _windowManager.ShowSelfClosingDialogAsync(deactivates, dialogToPreventUserInteraction));

            return dialogToPreventUserInteraction;
        }

        private bool CalculateMeasuredResistance()
        {
            var cmd = DeviceModel.GetCommand<StartAutoCompensateCommand>();

            // The concrete parameter type is requested here and stored in the interface-typed
            // field.
            _waitStatusParam ??= DeviceModel.GetParameter<WireCompensationOngoingParameter>();

            // The handler is removed and polling stopped before the refresh, so any change event
            // raised by ForceUpdate, which reflects the state before the command, reaches no
            // handler and cannot signal completion early.
            _waitStatusParam.ValueChanged -= WaitStatusParam_ValueChanged;
            _waitStatusParam.StopCyclicUpdate();
            _waitStatusParam.ForceUpdate();

            _waitStatusParam.ValueChanged += WaitStatusParam_ValueChanged;
            // Polling with an interval argument of 100 starts before the command is sent, so the
            // status change the command causes is observed.
            _waitStatusParam.StartCyclicUpdate(100);
            cmd.SendCommand();

            // 20 seconds should be far enough to confirm the command was accepted and finished with the device
            if (_resetEvent.WaitOne(20_000))
            {
                // On success the handler has already unsubscribed itself and stopped polling; the
                // cable resistance is refreshed here so ConfirmApply shows the value the device
                // measured.
                DeviceModel.GetParameter<IRtdCableResistanceParameter>().ForceUpdate();

                // we still have to read the measured resistance from the device
                return true;
            }

            // cleanup
            _waitStatusParam.ValueChanged -= WaitStatusParam_ValueChanged;
            // On timeout the handler never saw the status turn false, so its subscription and
            // polling are removed here instead.
            _waitStatusParam.StopCyclicUpdate();

            return false;
        }

        private void WaitStatusParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // True means compensation is still running, so each poll while true is ignored.
            if (_waitStatusParam.Value) {return;}

            // Signalling releases the WaitOne in CalculateMeasuredResistance; the handler then
            // detaches itself and stops polling so later updates do not set the event again.
            _resetEvent.Set();

            _waitStatusParam.ValueChanged -= WaitStatusParam_ValueChanged;
            _waitStatusParam.StopCyclicUpdate();
        }

        private async Task ConfirmApply()
        {
            // The parameter's Value is read inside the UI-thread lambda, after the ForceUpdate in
            // CalculateMeasuredResistance; F2 formats e.g. 12.3456 as "12.35".
            var cableResistanceParam = DeviceModel.GetParameter<IRtdCableResistanceParameter>();

            // The dialog is created and shown on the UI thread because this method is called from
            // the background task.
            await Execute.OnUIThreadAsync(async () =>
            {
                var applyConfirmedDialog = new DialogViewModel("2-Wire Cable Compensation",
                    $"The measured cable resistance is {cableResistanceParam.Value:F2} Ohm.\r\n" +
                    "If you want to apply the value, make sure to that your changes to the connection type are applied to the device.");
                
                await _windowManager.ShowSelfClosingDialogAsync(this, applyConfirmedDialog);
            });
        }
        
        private async Task ConfirmFailed()
        {
            // Like ConfirmApply, this marshals to the UI thread because it runs from the
            // background task.
            await Execute.OnUIThreadAsync(async () =>
            {
                var failedDialog = new DialogViewModel("2-Wire Cable Compensation",
                "Could not measure cable resistance.\r\n" +
                "Please make sure the device is correctly connected and try again.");

                await _windowManager.ShowSelfClosingDialogAsync(this, failedDialog);
            });
        }

        private void SensorTypeParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Keeps the base value label in step with the chosen RTD type, then re-checks the
            // range values against the current limiter.
            _rtdBaseValueVm.DescriptionText = "RTD type " + FormatSensorTypeParamTitle(_sensorTypeParam.ActualStateTitle) + ":";
            UpdateTemperatureParameterValues();
        }

        private void UpdateTemperatureParameterValues()
        {
            if (_sensorTypeParam == null)
                return;

            // Only values outside the limits are clamped: a lower value below Min is raised to Min
            // and an upper value above Max is lowered to Max. For example, Min -200 with LRV -250
            // gives LRV -200, and values inside the limits are left unchanged.
            var limiter = DeviceModel.GetParameter<CalculatedTemperatureLimiterParameter>().Limiter;

            if (_temperatureLrvParameter.ScaledValue < limiter.Min)
                _temperatureLrvParameter.ScaledValue = limiter.Min;

            if (_temperatureUrvParameter.ScaledValue > limiter.Max)
                _temperatureUrvParameter.ScaledValue = limiter.Max;
        }

        private static string FormatSensorTypeParamTitle(string title)
        {
            // Splits on commas and keeps the first piece; a title without a comma is returned
            // whole, and an empty title gives an empty string.
            return title.Split(",").First();
        }
    }
}
