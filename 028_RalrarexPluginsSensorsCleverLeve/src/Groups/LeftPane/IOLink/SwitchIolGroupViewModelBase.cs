/*
 * Builds the settings group for one switch of an IO-Link device, with the derived class choosing
 * Switch1 or Switch2 through SwitchType. Initialization first resolves the switch's trigger-type
 * parameter, then adds sections in a fixed order: trigger type and adaptive trigger (only when
 * that parameter exists), then window trigger, teach-in, output polarity and output settings. Most
 * sections get a visibility condition combining the trigger type's current state with, when a
 * derived class sets _switch2OutputSettingsParameter, that output being in one of the listed
 * non-analog states. The adaptive set-point fields are kept in fields so that changes of the
 * advanced-mode parameter can toggle them between editable and read-only.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.TeachBox;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.CleverLevel.Commands;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.IOLink
{
    public abstract class SwitchIolGroupViewModelBase : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// Every Switch1/Switch2 branch below tests only for Switch1, so any other value selects
        /// the Switch2 parameter types.
        /// </summary>
        protected abstract TypeDefinition.Switches SwitchType { get; }

        private DeviceGroupTextAndTextBoxViewModel _dampingVm;
        private DeviceGroupTextAndTextBoxViewModel _setPoint1Vm;
        private DeviceGroupTextAndTextBoxViewModel _setPoint2Vm;
        private DeviceGroupTextAndTextBoxViewModel _startLevelVm;
        /// <summary>
        /// This class never assigns it. When it is null, SetVisibilityCondition adds no
        /// output-state condition.
        /// </summary>
        protected Switch2OutputSettingsParameter _switch2OutputSettingsParameter;
        private ISwitchAdvancedModeParameter _switchAdvancedModeParameter;
        private ILongParameter _switchTriggerModeParameter;
        private DeviceGroupTextAndTextBoxViewModel _triggerDistanceVm;
        /// <summary>
        /// Sections that use the output condition are shown only while the output settings
        /// parameter holds one of these four states.
        /// </summary>
        private readonly List<Enum> _nonAnalogOutputStates = new() { SwitchOutputSettingsParameterBase.States.Pnp, SwitchOutputSettingsParameterBase.States.Npn, SwitchOutputSettingsParameterBase.States.DigitalPushPull, SwitchOutputSettingsParameterBase.States.Disabled };

        protected SwitchIolGroupViewModelBase(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IWindowManager windowManager)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _windowManager = windowManager;
        }

        private CleverLevelDeviceModelBase CleverLevelDeviceModel => DeviceModel;
        /// <summary>
        /// Each of these properties queries the device model on every access for the parameter type
        /// belonging to the current switch.
        /// </summary>
        protected bool HasTriggerModeParameter => SwitchType == TypeDefinition.Switches.Switch1 ? DeviceModel.HasParameter<Switch1TriggerTypeParameter>() : DeviceModel.HasParameter<Switch2TriggerTypeParameter>();
        protected bool HasTriggerDistanceParameter => SwitchType == TypeDefinition.Switches.Switch1 ? DeviceModel.HasParameter<Switch1AdaptiveTriggerDistance>() : DeviceModel.HasParameter<Switch2AdaptiveTriggerDistance>();
        protected bool HasStartLevelParameter => SwitchType == TypeDefinition.Switches.Switch1 ? DeviceModel.HasParameter<Switch1AdaptiveTriggerStartLevel>() : DeviceModel.HasParameter<Switch2AdaptiveTriggerStartLevel>();


        #region Group initialization

        /// <summary>
        /// The order matters: SetVisibilityCondition reads _switchTriggerModeParameter, so it must
        /// be resolved before AddComponents builds any section.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            InitTriggerModeParameter();
            AddComponents();
        }

        /// <summary>
        /// A fresh teach box view model is created for each click and shown in a small dialog that
        /// has only a Close button.
        /// </summary>
        private Task OpenTeachBox()
        {
            var vm = new CleverLevelTeachBoxViewModel(DeviceModel, SwitchType);
            DialogViewModel dialog = new(vm.DisplayName, vm, DialogSize.Small, DefaultButtons.Close);
            return _windowManager.ShowSelfClosingDialogAsync(this, dialog);
        }

        private void InitTriggerModeParameter()
        {
            // Without the parameter the field stays null. Callers then never pass a trigger state,
            // so the null parameter is not handed to a StateVisibilityCondition.
            if (!HasTriggerModeParameter)
            {
                return;
            }
            _switchTriggerModeParameter = SwitchType == TypeDefinition.Switches.Switch1 ? DeviceModel.GetParameter<Switch1TriggerTypeParameter>() : DeviceModel.GetParameter<Switch2TriggerTypeParameter>();
        }

        private void AddComponents()
        {
            if(HasTriggerModeParameter)
            {
                // One AdaptiveTriggerParameters instance feeds both the trigger-type selector and
                // the adaptive section, so both refer to the same switch's parameters.
                AdaptiveTriggerParameters adaptiveTriggerParams = new(SwitchType, DeviceModel);
                //Trigger type - Section
                var triggerModeSection = AddSection(new DeviceGroupSectionViewModel("Trigger type"));
                // No trigger state is passed, so this section depends only on the output
                // condition, if one exists.
                SetVisibilityCondition(triggerModeSection);
                _helpTipServiceAllocator.Assign(triggerModeSection, HelpIds.TriggerTypeHelpId);

                //Trigger type
                triggerModeSection.AddComponent(adaptiveTriggerParams.CreateTriggerModeVm());

                //Adaptive trigger - Section
                AddAdaptiveTriggerComponents(adaptiveTriggerParams);
            }
            
            // Unlike the adaptive sections, the window trigger section is always added, with or
            // without a trigger-type parameter.
            var windowTriggerParams = new WindowTriggerParameters(SwitchType, CleverLevelDeviceModel);
            //Window Trigger - Section
            var windowTriggerSection = AddSection(new DeviceGroupSectionViewModel("Window trigger"));
            //Window Trigger
            windowTriggerSection.AddComponent(windowTriggerParams.CreateMinTriggerVm());
            windowTriggerSection.AddComponent(windowTriggerParams.CreateMaxTriggerVm());
            windowTriggerSection.AddComponent(windowTriggerParams.CreateHysteresisVm());
            windowTriggerSection.AddComponent(windowTriggerParams.CreateDampingVm());
            // With a trigger-type parameter, the section shows only in the Window state. Without
            // one, only the output condition applies, or none at all.
            if (HasTriggerModeParameter)
            {
                SetVisibilityCondition(windowTriggerSection, SwitchTriggerTypeParameterBase.States.Window);
            }
            else
            {
                SetVisibilityCondition(windowTriggerSection);
            }
            _helpTipServiceAllocator.Assign(windowTriggerSection, HelpIds.WindowTrigger);

            //Teach-in - Section
            var teachInSection = AddSection(new DeviceGroupSectionViewModel("Teach-in"));
            //Teach assistant
            teachInSection.AddComponent(new DeviceGroupButtonViewModel("Open teach assistant", OpenTeachBox));
            // The teach-in section follows the same rule as the window trigger, since the teach
            // box is offered only alongside window triggering.
            if (HasTriggerModeParameter)
            {
                SetVisibilityCondition(teachInSection, SwitchTriggerTypeParameterBase.States.Window);
            }
            else
            {
                SetVisibilityCondition(teachInSection);
            }

            //Output polarity - Section
            var ouputPolaritySection = AddSection(new DeviceGroupSectionViewModel("Output polarity"));
            SetVisibilityCondition(ouputPolaritySection);
            //Output polarity
            var ouputPolarity = SwitchType == TypeDefinition.Switches.Switch1 ? (OutputPolarityParameterBase)CleverLevelDeviceModel.GetParameter<Switch1OutputPolarityParameter>() : CleverLevelDeviceModel.GetParameter<Switch2OutputPolarityParameter>();
            ouputPolaritySection.AddComponent(new DeviceGroupRadioBoxViewModel(ouputPolarity));

            //Output settings - Section
            var outputSettingsSection = AddSection(new DeviceGroupSectionViewModel("Output settings"));
            //Output settings
            var outputSettings = SwitchType == TypeDefinition.Switches.Switch1 ? (SwitchOutputSettingsParameterBase)CleverLevelDeviceModel.GetParameter<Switch1OutputSettingsParameter>() : CleverLevelDeviceModel.GetParameter<Switch2OutputSettingsParameter>();
            // No visibility condition is set here, so the output settings section keeps whatever
            // visibility it has by default.
            outputSettingsSection.AddComponent(new DeviceGroupComboBoxViewModel(outputSettings));
        }

        private void AddAdaptiveTriggerComponents(AdaptiveTriggerParameters adaptiveTriggerParams)
        {
            //Trigger state for "Adaptive" 
            var adaptiveTriggerSection = AddSection(new DeviceGroupSectionViewModel("Adaptive trigger"));
            _helpTipServiceAllocator.Assign(adaptiveTriggerSection, HelpIds.AdaptiveTrigger);
            // The adaptive section is visible only while the trigger type is Adaptive, and also
            // subject to the output condition when that parameter is set.
            SetVisibilityCondition(adaptiveTriggerSection, SwitchTriggerTypeParameterBase.States.Adaptive);

            //Set advanced mode
            adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateAdvancedVm());

            // The set-point, damping, distance and start-level view models are kept so that
            // SwitchAdvancedModeParameter_ValueChanged can change their read-only state later.
            _setPoint1Vm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateLowPointVm());
            _setPoint2Vm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateHighPointVm());
            _dampingVm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateDampingVm());
            // Trigger distance and start level are optional, so their fields may remain null; the
            // change handler checks for that.
            if (HasTriggerDistanceParameter)
            {
                _triggerDistanceVm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateDistanceVm());
            }
            if (HasStartLevelParameter)
            {
                _startLevelVm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateStartLevelVm());
            }

            // The advanced-mode parameter is subscribed only after the set-point fields are
            // assigned, so the handler can use them without null checks.
            _switchAdvancedModeParameter = SwitchType == TypeDefinition.Switches.Switch1 ? DeviceModel.GetParameter<ISwitch1AdvancedModeParameter>() : DeviceModel.GetParameter<ISwitch2AdvancedModeParameter>();

            base.AddToObservedParameters(_switchAdvancedModeParameter, SwitchAdvancedModeParameter_ValueChanged);

            //Teach-in tank states for "Adaptive" 
            var adaptiveTeachInSection = AddSection(new DeviceGroupSectionViewModel("Teach-In tank states"));
            _helpTipServiceAllocator.Assign(adaptiveTeachInSection, HelpIds.AdaptiveTeach);
            SetVisibilityCondition(adaptiveTeachInSection, SwitchTriggerTypeParameterBase.States.Adaptive);
          
            // Each teach command button is added only when the device supports that command;
            // neither, one or both may appear.
            if (DeviceModel.HasCommand<ITeachResetAdaptiveLevelCommand>())
            {
                adaptiveTeachInSection.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITeachResetAdaptiveLevelCommand>()));
            }
            if (DeviceModel.HasCommand<ITeachSetAdaptiveLevelCommand>())
            {
                adaptiveTeachInSection.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITeachSetAdaptiveLevelCommand>()));
            }
        }
        #endregion

        #region Event handler
        /// <summary>
        /// Each change recomputes every field from the current value: with advanced mode enabled,
        /// IsReadOnly becomes false and the fields are editable; with it disabled, they all become
        /// read-only.
        /// </summary>
        private void SwitchAdvancedModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            _setPoint1Vm.IsReadOnly = !_switchAdvancedModeParameter.IsEnabled();
            _setPoint2Vm.IsReadOnly = !_switchAdvancedModeParameter.IsEnabled();
            _dampingVm.IsReadOnly = !_switchAdvancedModeParameter.IsEnabled();
            if (_triggerDistanceVm != null)
            {
                _triggerDistanceVm.IsReadOnly = !_switchAdvancedModeParameter.IsEnabled();
            }
            if (_startLevelVm != null)
            {
                _startLevelVm.IsReadOnly = !_switchAdvancedModeParameter.IsEnabled();
            }
        }
        #endregion

        /// <summary>
        /// Builds zero, one or two state conditions and attaches them to the section. When neither
        /// applies, the section's existing VisibilityCondition is left untouched.
        /// </summary>
        private void SetVisibilityCondition(DeviceGroupSectionViewModel section, Enum triggerModeState = null)
        {
            IVisibilityCondition visibilityTriggerState = null;
            IVisibilityCondition visibilityOutputCondition = null;
            if (triggerModeState != null)
            {
                // For example, passing States.Window makes the section visible only while the
                // trigger parameter holds Window.
                visibilityTriggerState = new StateVisibilityCondition(_switchTriggerModeParameter, triggerModeState);
            }
            if (_switch2OutputSettingsParameter != null)
            {
                visibilityOutputCondition = new StateVisibilityCondition(_switch2OutputSettingsParameter, _nonAnalogOutputStates);
            }

            if (visibilityTriggerState != null && visibilityOutputCondition != null)
            {
                // With both conditions present, the And operator requires the matching trigger
                // state and a non-analog output at the same time.
                section.VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, visibilityTriggerState, visibilityOutputCondition);
            }
            else if (visibilityTriggerState != null)
            {
                section.VisibilityCondition = visibilityTriggerState;
            }
            else if (visibilityOutputCondition != null)
            {
                section.VisibilityCondition = visibilityOutputCondition;
            }
        }
    }
}
