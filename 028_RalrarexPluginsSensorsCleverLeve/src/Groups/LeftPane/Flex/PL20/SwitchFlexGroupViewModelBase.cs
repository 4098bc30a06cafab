/*
 * Builds the left-pane settings group for one switch output of a level sensor, where a subclass
 * picks Switch1 or Switch2 through SwitchType and every parameter lookup follows that choice.
 * Initialization first caches the trigger type and output settings parameters, then adds sections
 * for output settings, trigger type, adaptive trigger, window trigger, teach-in and output
 * polarity. Most sections carry visibility conditions that combine the current trigger type with
 * whether the output is in a non-analog state. A value-changed subscription on the output settings
 * parameter keeps the polarity labels in step with the push-pull state until Dispose removes it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.TeachBox;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.PL20
{
    public abstract class SwitchFlexGroupViewModelBase : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly Caliburn.Micro.IWindowManager _windowManager;

        /// <summary>
        /// Output settings states in which the switch acts as a digital output;
        /// SetVisibilityCondition hides sections unless the output settings parameter is in one of
        /// these three.
        /// </summary>
        private readonly List<Enum> _nonAnalogOutputStates = new()
        {
            SwitchOutputSettingsParameterBase.States.Pnp,
            SwitchOutputSettingsParameterBase.States.Npn,
            SwitchOutputSettingsParameterBase.States.DigitalPushPull
        };

        private ILongParameter _outputPolarityParameter;
        private ILongParameter _outputSettingsParameter;

        private DeviceGroupRadioBoxWithAlternateNamesViewModel _polarityVm;
        protected ISwitchOutputSettingsParameter _switchOutputSettingsParameter;
        private ILongParameter _switchTriggerTypeParameter;
        /// <summary>
        /// Supplied by the subclass; any value other than Switch1 makes every lookup below use the
        /// Switch2 parameter types.
        /// </summary>
        protected abstract TypeDefinition.Switches SwitchType { get; }

        protected SwitchFlexGroupViewModelBase(
            IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            Caliburn.Micro.IWindowManager windowManager) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _windowManager = windowManager;
        }

        private CleverLevelDeviceModelBase CleverLevelDeviceModel => DeviceModel;

        /// <summary>
        /// Checked before reading the trigger type parameter, because the device model may not
        /// provide it; without it, sections are shown by output state alone.
        /// </summary>
        protected bool HasTriggerTypeParameter => SwitchType == TypeDefinition.Switches.Switch1
            ? DeviceModel.HasParameter<Switch1TriggerTypeParameter>()
            : DeviceModel.HasParameter<Switch2TriggerTypeParameter>();

        protected bool HasTriggerDistanceParameter => SwitchType == TypeDefinition.Switches.Switch1
            ? DeviceModel.HasParameter<Switch1AdaptiveTriggerDistance>()
            : DeviceModel.HasParameter<Switch2AdaptiveTriggerDistance>();

        protected bool HasStartLevelParameter => SwitchType == TypeDefinition.Switches.Switch1
            ? DeviceModel.HasParameter<Switch1AdaptiveTriggerStartLevel>()
            : DeviceModel.HasParameter<Switch2AdaptiveTriggerStartLevel>();


        /// <summary>
        /// Removes the handler added in AddComponents so the parameter no longer holds a reference
        /// to this view model.
        /// </summary>
        public override void Dispose()
        {
            _outputSettingsParameter.UnsubscribeValueChanged(OutputSettingsParameter_ValueChanged);
            base.Dispose();
        }

        /// <summary>
        /// The order matters: AddComponents calls SetVisibilityCondition, which reads
        /// _switchTriggerTypeParameter and _switchOutputSettingsParameter, so both must be set
        /// first.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            InitTriggerModeParameter();
            InitSwitchOutputSettingsParameter();
            AddComponents();
        }

        /// <summary>
        /// Shows the teach assistant for the same device model and switch in a medium dialog that
        /// has only a Close button; the returned task comes from the window manager.
        /// </summary>
        private Task OpenTeachBox()
        {
            var vm = new CleverLevelTeachBoxViewModel(DeviceModel, SwitchType);
            var dialogVm = new DialogViewModel(vm.DisplayName, vm,
                DialogSize.Medium,
                DefaultButtons.Close);

            return _windowManager.ShowSelfClosingDialogAsync(this, dialogVm);
        }


        private void InitTriggerModeParameter()
        {
            // Leaves _switchTriggerTypeParameter null when absent; callers pass a trigger state to
            // SetVisibilityCondition only inside HasTriggerTypeParameter branches, so the null
            // field is never used.
            if (!HasTriggerTypeParameter)
            {
                return;
            }

            _switchTriggerTypeParameter = SwitchType == TypeDefinition.Switches.Switch1
                ? DeviceModel.GetParameter<Switch1TriggerTypeParameter>()
                : DeviceModel.GetParameter<Switch2TriggerTypeParameter>();
        }

        private void InitSwitchOutputSettingsParameter()
        {
            _switchOutputSettingsParameter = SwitchType == TypeDefinition.Switches.Switch1
                ? DeviceModel.GetParameter<Switch1OutputSettingsParameter>()
                : DeviceModel.GetParameter<Switch2OutputSettingsParameter>();
        }

        /// <summary>
        /// Adds sections in display order, and each section's visibility is set when it is created.
        /// </summary>
        private void AddComponents()
        {
            _outputSettingsParameter = SwitchType == TypeDefinition.Switches.Switch1
                ? CleverLevelDeviceModel.GetParameter<Switch1OutputSettingsParameter>()
                : CleverLevelDeviceModel.GetParameter<Switch2OutputSettingsParameter>();
            // Subscribed before _polarityVm exists, so a change arriving before it is built
            // reaches SetAlternateNaming while _polarityVm is still null.
            _outputSettingsParameter.SubscribeValueChanged(OutputSettingsParameter_ValueChanged);

            _outputPolarityParameter = SwitchType == TypeDefinition.Switches.Switch1
                ? CleverLevelDeviceModel.GetParameter<Switch1OutputPolarityParameter>()
                : CleverLevelDeviceModel.GetParameter<Switch2OutputPolarityParameter>();


            var outputSettingsSection =
                AddSection(new DeviceGroupSectionViewModel("Output settings"));

            // The cast to the shared base class gives both ternary branches one type, and the
            // result is then passed to the combo box as IParameterWithDeviceStates.
            var outputSettingVm =
                new DeviceGroupComboBoxViewModel(
                    (SwitchType == TypeDefinition.Switches.Switch1
                        ? (SwitchOutputSettingsParameterBase)CleverLevelDeviceModel.GetParameter<Switch1OutputSettingsParameter>()
                        : CleverLevelDeviceModel.GetParameter<Switch2OutputSettingsParameter>()) as
                    IParameterWithDeviceStates);
            outputSettingsSection.AddComponent(outputSettingVm);

            if (HasTriggerTypeParameter)
            {
                // Builds the trigger mode selector and the adaptive trigger section, both shown
                // only when the device exposes a trigger type.
                var adaptiveTriggerParams = new AdaptiveTriggerParameters(SwitchType, DeviceModel);

                var triggerTypeSection = AddSection(new DeviceGroupSectionViewModel("Trigger type"));
                // No trigger state is given, so this section depends only on the output being
                // non-analog.
                SetVisibilityCondition(triggerTypeSection);
                _helpTipServiceAllocator.Assign(triggerTypeSection, HelpIds.TriggerTypeHelpId);

                triggerTypeSection.AddComponent(adaptiveTriggerParams.CreateTriggerModeVm());
                AddAdaptiveTriggerComponents(adaptiveTriggerParams);
            }

            var windowParams = new WindowTriggerParameters(SwitchType, CleverLevelDeviceModel);

            var windowSettingsSection =
                AddSection(new DeviceGroupSectionViewModel("Window trigger"));
            windowSettingsSection.AddComponent(windowParams.CreateRemoteTechVm());
            windowSettingsSection.AddComponent(windowParams.CreateMinTriggerVm());
            windowSettingsSection.AddComponent(windowParams.CreateMaxTriggerVm());
            windowSettingsSection.AddComponent(windowParams.CreateHysteresisVm());
            windowSettingsSection.AddComponent(windowParams.CreateDampingVm());
            // With a trigger type parameter, the window section needs both the Window trigger type
            // and a non-analog output; without one, only the output state decides.
            if (HasTriggerTypeParameter)
            {
                SetVisibilityCondition(windowSettingsSection, SwitchTriggerTypeParameterBase.States.Window);
            }
            else
            {
                SetVisibilityCondition(windowSettingsSection);
            }

            _helpTipServiceAllocator.Assign(windowSettingsSection, HelpIds.WindowTrigger);

            var teachInSection = AddSection(new DeviceGroupSectionViewModel("Teach-in"));
            teachInSection.AddComponent(
                new DeviceGroupButtonViewModel("Open teach assistant", () => OpenTeachBox()));
            if (HasTriggerTypeParameter)
            {
                SetVisibilityCondition(teachInSection,
                    SwitchTriggerTypeParameterBase.States.Window);
            }
            else
            {
                SetVisibilityCondition(teachInSection);
            }


            var outputPolaritySection =
                AddSection(new DeviceGroupSectionViewModel("Output polarity"));
            SetVisibilityCondition(outputPolaritySection);


            // Maps each polarity state to the label shown while alternate naming is enabled.
            var stateToDisplayNameMappings = new Dictionary<Enum, string>()
            {
                { PolarityParameterBase.States.ActiveLow, "High active" },
                { PolarityParameterBase.States.ActiveHigh, "Low active" }
            };

            // The last argument is true when push-pull is not active at build time;
            // SetAlternateNaming then applies the naming for the current state.
            _polarityVm = new
                DeviceGroupRadioBoxWithAlternateNamesViewModel(_outputPolarityParameter,
                    stateToDisplayNameMappings,
                    !_outputSettingsParameter.IsStateActive(SwitchOutputSettingsParameterBase.States
                        .DigitalPushPull));

            outputPolaritySection.AddComponent(_polarityVm);
            SetAlternateNaming();
        }

        /// <summary>
        /// Fires on any output settings change, so the polarity labels are rechecked each time the
        /// output mode switches.
        /// </summary>
        private void OutputSettingsParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            SetAlternateNaming();
        }

        private void SetAlternateNaming()
        {
            // Guards the window between subscribing in AddComponents and creating _polarityVm.
            if (_polarityVm == null)
            {
                return;
            }

            // Push-pull turns alternate polarity names on; Pnp, Npn or any other state turns them
            // off.
            if (_outputSettingsParameter.IsStateActive(SwitchOutputSettingsParameterBase.States.DigitalPushPull))
            {
                _polarityVm.EnableAlternateNaming();
            }
            else
            {
                _polarityVm.DisableAlternateNaming();
            }
        }

        /// <summary>
        /// Called only when a trigger type parameter exists, so the Adaptive state condition below
        /// always has a parameter to watch.
        /// </summary>
        private void AddAdaptiveTriggerComponents(AdaptiveTriggerParameters adaptiveTriggerParams)
        {
            var adaptiveTriggerSetupSection =
                AddSection(new DeviceGroupSectionViewModel("Adaptive trigger"));
            // One shared condition: every component that receives it is hidden unless
            // AdvancedSetup is true, so only the advanced setup toggle stays visible in basic
            // mode.
            var advancedSetupVisibilityCondition = new BoolVisibilityCondition(adaptiveTriggerParams.AdvancedSetup, true);

            _helpTipServiceAllocator.Assign(adaptiveTriggerSetupSection, HelpIds.AdaptiveTrigger);

            // The section needs the Adaptive trigger type and a non-analog output.
            SetVisibilityCondition(adaptiveTriggerSetupSection,
                SwitchTriggerTypeParameterBase.States.Adaptive);

            adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateAdvancedSetupVm());
            adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateStableDetectionAdaptiveVm())
                .AddVisibilityCondition(advancedSetupVisibilityCondition);
            adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateLowPointVm())
                .AddVisibilityCondition(advancedSetupVisibilityCondition);
            adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateHighPointVm())
                .AddVisibilityCondition(advancedSetupVisibilityCondition);
            adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateDampingVm())
                .AddVisibilityCondition(advancedSetupVisibilityCondition);

            // Distance and start level are optional device parameters and are added only when the
            // model has them, under the same advanced condition.
            if (HasTriggerDistanceParameter)
            {
                adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateDistanceVm())
                    .AddVisibilityCondition(advancedSetupVisibilityCondition);
            }

            if (HasStartLevelParameter)
            {
                adaptiveTriggerSetupSection.AddComponent(adaptiveTriggerParams.CreateStartLevelVm())
                    .AddVisibilityCondition(advancedSetupVisibilityCondition);
            }
        }

        /// <summary>
        /// Builds up to two conditions and combines them. For example, a Window state with output
        /// settings present gives an And of "trigger type is Window" and "output is Pnp, Npn or
        /// push-pull".
        /// </summary>
        private void SetVisibilityCondition(DeviceGroupSectionViewModel section,
            Enum? triggerTypeState = null)
        {
            IVisibilityCondition? triggerTypeVisibilityCondition = null;
            IVisibilityCondition? switchOutputVisibilityCondition = null;

            // A null state means the section does not depend on the trigger type.
            if (triggerTypeState != null)
            {
                triggerTypeVisibilityCondition = new StateVisibilityCondition(
                    _switchTriggerTypeParameter, triggerTypeState);
            }

            if (_switchOutputSettingsParameter != null)
            {
                switchOutputVisibilityCondition = new StateVisibilityCondition(
                    _switchOutputSettingsParameter, _nonAnalogOutputStates);
            }

            // When neither condition exists, the section's VisibilityCondition is left unchanged.
            if (triggerTypeVisibilityCondition != null && switchOutputVisibilityCondition != null)
            {
                section.VisibilityCondition = new CombinedVisibilityCondition(
                    CombinedVisibilityCondition.Operator.And,
                    triggerTypeVisibilityCondition, switchOutputVisibilityCondition);
            }
            else if (triggerTypeVisibilityCondition != null)
            {
                section.VisibilityCondition = triggerTypeVisibilityCondition;
            }

            else if (switchOutputVisibilityCondition != null)
            {
                section.VisibilityCondition = switchOutputVisibilityCondition;
            }
        }
    }
}
