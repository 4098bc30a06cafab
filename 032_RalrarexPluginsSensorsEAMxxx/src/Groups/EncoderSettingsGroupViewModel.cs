/*
 * A settings group view model for encoder parameters, offered only for documents derived from
 * DocViewModelBase. InitializeDeviceGroupComponents builds the Direction, Scaling and Position
 * sections, plus Resolution and Electronic gear sections when the device model has them, adding
 * optional rows only for parameters that exist. UpdateCurrentItem takes the storage handler and
 * NMT service from a CanOpenDevice item, and both the gear dialog and the pre-operational helper
 * use them. For 580RS models, activation subscribes one value-changed handler to every captured
 * parameter and deactivation removes it; that handler and the preset write ask the helper whether
 * to show a dialog instead of proceeding.
 */
using Autofac;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups
{
    public class EncoderSettingsGroupViewModel : DeviceGroupBaseViewModel<IEAMxxxDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly PreOperationalStateHelper _preOperationalStateHelper;
        private readonly IWindowManager _windowManager;
        private ElectronicGearSwitchParameter _electronicGearSwitchParameter;
        private ElectronicGearValue1Parameter _electronicGearValue1Parameter;
        private ElectronicGearValue2Parameter _electronicGearValue2Parameter;
        /// <summary>
        /// Wraps _presetParameter; it is created in InitializeDeviceGroupComponents and disposed
        /// and cleared by this class in DisposeDeviceGroupContainersAndComponents.
        /// </summary>
        private ExplicitWriteNumericParameterWrapper _explicitPresetParameter;
        private FeatureControlParameter _featureControlParameter;
        /// <summary>
        /// Holds the parameter that last caused the pre-operational dialog, so that parameter's
        /// next change notification is skipped once instead of showing the dialog again.
        /// </summary>
        private IDeviceParameter _lastNotifiedParameter;
        private MeasuringUnitsPerRevolutionParameter _measuringUnitsPerRevolutionParameter;
        /// <summary>
        /// Set only when UpdateCurrentItem receives a CanOpenDevice; until then it and
        /// _storageHandler are null and are passed on as null to the gear dialog.
        /// </summary>
        private INmtService _nmtService;
        private OffsetParameter _offsetParameter;
        private OperatingParametersParameter _operatingParameter;
        private PresetParameter _presetParameter;
        private DeviceStorageHandler _storageHandler;
        private TotalMeasuringRangeParameter _totalMeasuringRangeParameter;

        public EncoderSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _windowManager             = windowManager;
            _helpTipServiceAllocator   = helpTipServiceAllocator;
            // The helper is given this view model so it can show its pre-operational dialog
            // through the same window manager.
            _preOperationalStateHelper = new PreOperationalStateHelper(this, windowManager);
        }

        public override string DisplayName { get => GroupTitles.EncoderSettings; }

        public override int SortingIndex { get => 2; }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.DocViewModelBase;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // Items that are not a CanOpenDevice leave the previously stored storage handler, NMT
            // service and helper service in place; the base update still runs in every case.
            if ((item?.ItemModel is CanOpenDevice modelDevice))
            {
                _storageHandler = modelDevice.StorageHandler;
                _nmtService     = modelDevice.NmtService;

                _preOperationalStateHelper.AssignService(modelDevice.NmtService);
            }

            base.UpdateCurrentItem(item);
        }

        public async Task ShowGearFunctionStateDialog()
        {
            // The dialog gets whichever NMT service and storage handler were stored last, not
            // values read at the time the button was pressed.
            var dialogContent = new Dialogs.ElectronicGearDialogViewModel(_nmtService, _storageHandler);
            var dialog = new Visuals.Dialogs.DialogViewModel("Reset device to apply changes",
                    dialogContent,
                    DialogSize.Small,
                    DefaultButtons.Close);
            // Awaits until the self-closing dialog finishes.
            await _windowManager.ShowSelfClosingDialogAsync(this, dialog);
        }

        /// <summary>
        /// For 580RS models the write is blocked while the device is not pre-operational: the
        /// helper shows its dialog and the value is not written, so the user has to press the
        /// button again afterwards. Other models write at once.
        /// </summary>
        public void WriteExplicitPresetParameter(ExplicitWriteNumericParameterWrapper parameter)
        {
            if (IsPreOperationalModeRequired())
            {
                if (!_preOperationalStateHelper.IsPreOperationalStateEnabled())
                {
                    _preOperationalStateHelper?.ShowPreOperationlDialogIfRequired();
                    return;
                }
            }

            parameter.WriteCurrentValue();
        }

        /// <summary>
        /// Disposes the preset wrapper before the base cleanup and sets it to null, so a second
        /// call finds nothing to dispose.
        /// </summary>
        protected override void DisposeDeviceGroupContainersAndComponents()
        {
            _explicitPresetParameter?.Dispose();
            _explicitPresetParameter = null;
            base.DisposeDeviceGroupContainersAndComponents();
        }

        /// <summary>
        /// Every optional field is reset to null first, so parameters from a previously shown
        /// device model are not kept when the new model lacks them. Later code and the subscribe
        /// and unsubscribe lists rely on null to mean "not present". The operating and preset
        /// parameters are fetched without a HasParameter check.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            _operatingParameter = DeviceModel.GetParameter<OperatingParametersParameter>();
            _featureControlParameter = null;
            _measuringUnitsPerRevolutionParameter = null;
            _totalMeasuringRangeParameter = null;
            _offsetParameter = null;
            _electronicGearSwitchParameter = null;
            _electronicGearValue1Parameter = null;
            _electronicGearValue2Parameter = null;

            if (DeviceModel.HasParameter<FeatureControlParameter>())
            {
                _featureControlParameter = DeviceModel.GetParameter<FeatureControlParameter>();
            }
            if (DeviceModel.HasParameter<MeasuringUnitsPerRevolutionParameter>())
            {
                _measuringUnitsPerRevolutionParameter = DeviceModel.GetParameter<MeasuringUnitsPerRevolutionParameter>();
            }
            if (DeviceModel.HasParameter<TotalMeasuringRangeParameter>())
            {
                _totalMeasuringRangeParameter = DeviceModel.GetParameter<TotalMeasuringRangeParameter>();
            }

            _presetParameter = DeviceModel.GetParameter<PresetParameter>();
            if (DeviceModel.HasParameter<OffsetParameter>())
            {
                _offsetParameter = DeviceModel.GetParameter<OffsetParameter>();
            }

            // The operating parameter drives a toggle here with argument 0 and another in the
            // Scaling section with argument 2.
            var directionSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Direction"));
            directionSection.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(
                new DeviceGroupTextAndToggleSwitchViewModel("Direction CCW", _operatingParameter, 0)
            );
            if (_featureControlParameter != null)
            {
                directionSection.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(
                    new DeviceGroupTextAndToggleSwitchViewModel("Ignore for speed", _featureControlParameter, 0)
                );
            }


            // The revolutions row is nested inside this check, so it appears only when single-turn
            // resolution is also present, even if the model has the revolutions parameter.
            if (DeviceModel.HasParameter<SingleTurnResolutionParameter>())
            {
                var resolutionSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Resolution"));
                resolutionSection.AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(
                    new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<SingleTurnResolutionParameter>(), false, "Single turn resolution")
                );

                if (DeviceModel.HasParameter<NumberOfDistinguishableRevolutionParameter>())
                {
                    resolutionSection.AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(
                        new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<NumberOfDistinguishableRevolutionParameter>(), false, "No. of revolutions")
                    );
                }
            }

            var scalingSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Scaling"));
            scalingSection.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(
                new DeviceGroupTextAndToggleSwitchViewModel("Scaling enabled", _operatingParameter, 2)
            );
            if (_measuringUnitsPerRevolutionParameter != null)
            {
                scalingSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(
                    new DeviceGroupTextAndTextBoxViewModel("Units per revolution", _measuringUnitsPerRevolutionParameter)
                );
            }
            if (_totalMeasuringRangeParameter != null)
            {
                scalingSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(
                    new DeviceGroupTextAndTextBoxViewModel("Total measuring range", _totalMeasuringRangeParameter)
                );
            }

            var possitionSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Position"));
            // The text box edits this wrapper rather than the preset parameter itself; the value
            // reaches the device through WriteCurrentValue when the Set position preset button
            // runs.
            _explicitPresetParameter = new ExplicitWriteNumericParameterWrapper(_presetParameter, true);
            possitionSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(
                new DeviceGroupTextAndTextBoxViewModel("Encoder position preset", _explicitPresetParameter)
            );
            possitionSection.AddComponent<DeviceGroupButtonViewModel>(
                new DeviceGroupButtonViewModel("Set position preset", buttonPressedTask: () =>
                {
                    // The write runs on a thread-pool thread, so the pre-operational check and any
                    // dialog request from WriteExplicitPresetParameter happen there too.
                    return Task.Run(() =>
                    {
                        WriteExplicitPresetParameter(_explicitPresetParameter);
                    });
                })
            );

            if (_offsetParameter != null)
            {
                possitionSection.AddComponent<DeviceGroupTextAndTextBlockParameterNumericViewModel>(
                    new DeviceGroupTextAndTextBlockParameterNumericViewModel(_offsetParameter, false, "Encoder position offset")
                );
            }

            // The gear parameters are fetched without HasParameter checks, only when the model
            // reports the electronic gear addition; otherwise the three fields stay null from the
            // reset above.
            if (DeviceModel.HasAddition<DeviceModelAdditions.ElectronicGearAddition>())
            {
                var gearSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Electronic gear"));

                _electronicGearSwitchParameter = DeviceModel.GetParameter<ElectronicGearSwitchParameter>();
                _electronicGearValue1Parameter = DeviceModel.GetParameter<ElectronicGearValue1Parameter>();
                _electronicGearValue2Parameter = DeviceModel.GetParameter<ElectronicGearValue2Parameter>();

                gearSection.AddComponent<DeviceGroupTextAndToggleSwitchViewModel>(
                        new DeviceGroupTextAndToggleSwitchViewModel(_electronicGearSwitchParameter, ElectronicGearSwitchParameter.States.On, ElectronicGearSwitchParameter.States.Off)
                    );

                gearSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(
                        new DeviceGroupTextAndTextBoxViewModel(_electronicGearValue1Parameter)
                    );

                gearSection.AddComponent<DeviceGroupTextAndTextBoxViewModel>(
                        new DeviceGroupTextAndTextBoxViewModel(_electronicGearValue2Parameter)
                    );

                // Attaches the help-tip key to the whole gear section.
                _helpTipServiceAllocator.Assign(gearSection, "EAMxxx.ElectronicGearFunction");

                // Apply changes writes nothing itself; it opens the gear dialog, which receives
                // the stored NMT service and storage handler.
                gearSection.AddComponent<DeviceGroupButtonViewModel>(
                    new DeviceGroupButtonViewModel("Apply changes", UpdateElectricGearParameter)
                );
            }
        }

        /// <summary>
        /// Subscriptions are made only for 580RS models and on every activation, paired with the
        /// unsubscribe in OnDeactivateAsync so handlers do not pile up. Fields still null at this
        /// point are skipped by the null-conditional calls.
        /// </summary>
        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            if (IsPreOperationalModeRequired())
            {
                AttachPreOperationalParameter();
            }
            return base.OnActivateAsync(cancellationToken);
        }

        protected override Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (IsPreOperationalModeRequired())
            {
                DetachPreOperationalParameter();
            }
            return base.OnDeactivateAsync(close, cancellationToken);
        }

        private async Task UpdateElectricGearParameter()
        {
            // Marshals the dialog onto the UI thread, because the button task that calls this may
            // not run there.
            await Execute.OnUIThreadAsync(ShowGearFunctionStateDialog);
        }

        private bool IsPreOperationalModeRequired()
        {
            // Whether pre-operational handling applies depends only on the device model's runtime
            // type.
            return DeviceModel is EAMxxxDeviceModel580RS;
        }

        /// <summary>
        /// Covers the same nine fields as DetachPreOperationalParameter; a parameter added to one
        /// list must be added to the other, or its handler is never removed or never attached.
        /// </summary>
        private void AttachPreOperationalParameter()
        {
            _featureControlParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _measuringUnitsPerRevolutionParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _offsetParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _operatingParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _presetParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _totalMeasuringRangeParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _electronicGearSwitchParameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _electronicGearValue1Parameter?.SubscribeValueChanged(Parameter_OnValueChanged);
            _electronicGearValue2Parameter?.SubscribeValueChanged(Parameter_OnValueChanged);
        }

        private void DetachPreOperationalParameter()
        {
            _featureControlParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _measuringUnitsPerRevolutionParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _offsetParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _operatingParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _presetParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _totalMeasuringRangeParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _electronicGearSwitchParameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _electronicGearValue1Parameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
            _electronicGearValue2Parameter?.UnsubscribeValueChanged(Parameter_OnValueChanged);
        }

        /// <summary>
        /// Example: while the device is operational, the user changes the offset. The dialog is
        /// shown and the offset is remembered. The next notification from the offset is swallowed
        /// and the memory is cleared, and a third notification shows the dialog again. A change
        /// from another parameter in between shows the dialog and replaces the memory. When the
        /// device is pre-operational nothing happens, and the memory is left as it is.
        /// </summary>
        private void Parameter_OnValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            var param = sender as IDeviceParameter;
            // Notifications from a parameter in the Error state are ignored; a sender that is not
            // an IDeviceParameter yields null here and continues.
            if (param?.VariableState == Common.Devices.Variables.VariableState.Error) return;

            if (!_preOperationalStateHelper.IsPreOperationalStateEnabled())
            {
                if (_lastNotifiedParameter == sender)
                {
                    _lastNotifiedParameter = null;
                    return;
                }
                _preOperationalStateHelper?.ShowPreOperationlDialogIfRequired();
                _lastNotifiedParameter = sender as IDeviceParameter;
            }
        }
    }
}
