/*
 * Builds the shared settings sections for a switch group, choosing between Switch1 and Switch2
 * device parameters by the SwitchType a subclass supplies. InitializeDeviceGroupComponents first
 * resolves the trigger mode parameter, then adds sections for trigger type, adaptive trigger,
 * adaptive teach-in, window trigger, the teach assistant, output polarity and output settings. A
 * section's visibility follows the trigger mode state and, when a subclass has set the Switch2
 * output settings field beforehand, requires that output to be in a non-analog state. A
 * value-change handler on the advanced mode parameter switches the adaptive inputs between
 * editable and read-only.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Commands;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.TeachBox;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.HelpTip.Service;
using Caliburn.Micro;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups
{
    public abstract class SwitchGroupViewModelBase : DeviceGroupBaseViewModel<CleverLevelDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// Output setting states in which the switching sections stay visible. This list is the
        /// allowed-state set of the output settings condition, so any state not listed, such as the
        /// analog 4 to 20 mA mode, hides those sections.
        /// </summary>
        private readonly List<Enum> _nonAnalogOutputStates = new List<Enum>
        {
            SwitchOutputSettingsParameterBase.States.Pnp,
            SwitchOutputSettingsParameterBase.States.Npn,
            SwitchOutputSettingsParameterBase.States.DigitalPushPull,
            SwitchOutputSettingsParameterBase.States.Disabled
        };

        /// <summary>
        /// Adaptive input view models kept so the advanced mode handler can change their read-only
        /// flag. The distance and start level ones stay null when the device lacks those
        /// parameters.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _dampingVm;
        private DeviceGroupTextAndTextBoxViewModel _setPoint1Vm;
        private DeviceGroupTextAndTextBoxViewModel _setPoint2Vm;
        private DeviceGroupTextAndTextBoxViewModel _startLevelVm;

        /// <summary>
        /// Set by a subclass before the base builds its sections. While it is null,
        /// SetVisibilityCondition adds no output settings condition.
        /// </summary>
        protected Switch2OutputSettingsParameter _switch2OutputSettingsParameter;
        private ISwitchAdvancedModeParameter _switchAdvancedModeParameter;
        /// <summary>
        /// Stays null when the device has no trigger mode parameter for this switch. In that case
        /// no caller passes a trigger mode state to SetVisibilityCondition.
        /// </summary>
        private ILongParameter _switchTriggerModeParameter;
        private DeviceGroupTextAndTextBoxViewModel _triggerDistanceVm;

        protected SwitchGroupViewModelBase(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IWindowManager windowManager) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _windowManager = windowManager;
        }

        protected abstract Switches SwitchType { get; }
        private CleverLevelDeviceModelBase CleverLevelDeviceModel => DeviceModel;

        /// <summary>
        /// Each of these checks the Switch1 parameter when SwitchType is Switch1, and the Switch2
        /// parameter for any other value.
        /// </summary>
        protected bool HasTriggerModeParameter => SwitchType == Switches.Switch1 ? DeviceModel.HasParameter<Switch1TriggerModeParameter>() : DeviceModel.HasParameter<Switch2TriggerModeParameter>();
        protected bool HasTriggerDistanceParameter => SwitchType == Switches.Switch1 ? DeviceModel.HasParameter<Switch1AdaptiveTriggerDistance>() : DeviceModel.HasParameter<Switch2AdaptiveTriggerDistance>();
        protected bool HasStartLevelParameter => SwitchType == Switches.Switch1 ? DeviceModel.HasParameter<Switch1AdaptiveTriggerStartLevel>() : DeviceModel.HasParameter<Switch2AdaptiveTriggerStartLevel>();

        /// <summary>
        /// The trigger mode parameter must be resolved before sections are added, because
        /// SetVisibilityCondition builds its trigger mode conditions from that field.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            InitTriggerModeParameter();

            AddComponents();
        }

        /// <summary>
        /// Creates a fresh teach box view model for this device and switch on each click and shows
        /// it in a large dialog with no default buttons. The returned task comes from the window
        /// manager's self-closing dialog call.
        /// </summary>
        private Task OpenTeachBox()
        {
            var teachBoxVm = new CleverLevelTeachBoxViewModel(DeviceModel, SwitchType);
            var teachBoxDialog = new DialogViewModel(teachBoxVm.DisplayName, teachBoxVm, DialogSize.Large, DefaultButtons.None);

            return _windowManager.ShowSelfClosingDialogAsync(this, teachBoxDialog);
        }

        private void InitTriggerModeParameter()
        {
            if (!HasTriggerModeParameter)
            {
                return;
            }

            // The cast gives both branches of the conditional a common type.
            _switchTriggerModeParameter = SwitchType == Switches.Switch1 ? (ILongParameter)DeviceModel.GetParameter<Switch1TriggerModeParameter>() : DeviceModel.GetParameter<Switch2TriggerModeParameter>();
        }

        private void AddComponents()
        {
            // The trigger type selector and the adaptive sections are created only on devices with
            // a trigger mode parameter. Without it, the window trigger and teach-in sections are
            // not tied to any trigger mode state.
            if (HasTriggerModeParameter)
            {
                var adaptiveTriggerParams = new AdaptiveTriggerParameters(SwitchType, DeviceModel);

                // Passing no state makes this section depend only on the output settings
                // condition, if there is one.
                var triggerModeSection = AddSection(new DeviceGroupSectionViewModel("Trigger type"));
                SetVisibilityCondition(triggerModeSection);
                _helpTipServiceAllocator.Assign(triggerModeSection, HelpIds.TriggerTypeHelpId);

                triggerModeSection.AddComponent(adaptiveTriggerParams.CreateTriggerModeVm());

                AddAdaptiveTriggerComponents(adaptiveTriggerParams);
            }

            var triggerParams = new WindowTriggerParameters(SwitchType, CleverLevelDeviceModel);

            var windowTriggerSection = AddSection(new DeviceGroupSectionViewModel("Window trigger"));
            windowTriggerSection.AddComponent(triggerParams.CreateMinTriggerVm());
            windowTriggerSection.AddComponent(triggerParams.CreateMaxTriggerVm());
            windowTriggerSection.AddComponent(triggerParams.CreateHysteresisVm());
            windowTriggerSection.AddComponent(triggerParams.CreateDampingVm());

            // With a trigger mode parameter, the window trigger section shows only in the Window
            // state. For Switch2 the output must also be in one of the non-analog states.
            if (HasTriggerModeParameter)
            {
                SetVisibilityCondition(windowTriggerSection, SwitchTriggerModeParameterBase.States.Window);
            }
            else
            {
                SetVisibilityCondition(windowTriggerSection);
            }

            _helpTipServiceAllocator.Assign(windowTriggerSection, HelpIds.WindowTrigger);

            var teachInSection = AddSection(new DeviceGroupSectionViewModel("Teach-in"));
            teachInSection.AddComponent(new DeviceGroupButtonViewModel("Open teach assistant", OpenTeachBox));

            if (HasTriggerModeParameter)
            {
                SetVisibilityCondition(teachInSection, SwitchTriggerModeParameterBase.States.Window);
            }
            else
            {
                SetVisibilityCondition(teachInSection);
            }

            // Polarity is hidden while the output is analog. The output settings section added
            // after it gets no condition here, so this class never hides the output mode selector.
            var outputPolaritySection = AddSection(new DeviceGroupSectionViewModel("Output polarity"));
            SetVisibilityCondition(outputPolaritySection);

            var outputPolarityParameter = SwitchType == Switches.Switch1 ? (ILongParameter)CleverLevelDeviceModel.GetParameter<Switch1OutputPolarityParameter>() : CleverLevelDeviceModel.GetParameter<Switch2OutputPolarityParameter>();
            var outputPolarityVm = new DeviceGroupRadioBoxViewModel(outputPolarityParameter);

            outputPolaritySection.AddComponent(outputPolarityVm);

            var outputSettingsSection = AddSection(new DeviceGroupSectionViewModel("Output settings"));
            var outputSettingsParameter = SwitchType == Switches.Switch1 ? (ILongParameter)CleverLevelDeviceModel.GetParameter<Switch1OutputSettingsParameter>() : CleverLevelDeviceModel.GetParameter<Switch2OutputSettingsParameter>();
            var outputSettingsVm = new DeviceGroupComboBoxViewModel(outputSettingsParameter);

            outputSettingsSection.AddComponent(outputSettingsVm);
        }

        /// <summary>
        /// Called only when a trigger mode parameter exists, so the Adaptive state conditions below
        /// always have a parameter to watch.
        /// </summary>
        private void AddAdaptiveTriggerComponents(AdaptiveTriggerParameters adaptiveTriggerParams)
        {
            var adaptiveTriggerSection = AddSection(new DeviceGroupSectionViewModel("Adaptive trigger"));
            _helpTipServiceAllocator.Assign(adaptiveTriggerSection, HelpIds.AdaptiveTrigger);
            SetVisibilityCondition(adaptiveTriggerSection, SwitchTriggerModeParameterBase.States.Adaptive);

            adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateAdvancedVm());

            // Keep references to the inputs whose editability follows the advanced mode parameter.
            _setPoint1Vm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateLowPointVm());
            _setPoint2Vm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateHighPointVm());
            _dampingVm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateDampingVm());

            if (HasTriggerDistanceParameter)
            {
                _triggerDistanceVm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateDistanceVm());
            }

            if (HasStartLevelParameter)
            {
                _startLevelVm = adaptiveTriggerSection.AddComponent(adaptiveTriggerParams.CreateStartLevelVm());
            }

            // The handler is registered after the set point and damping view models are assigned,
            // so it can dereference them directly. The distance and start level view models are
            // null-checked instead.
            _switchAdvancedModeParameter = SwitchType == Switches.Switch1 ? (ISwitchAdvancedModeParameter)DeviceModel.GetParameter<ISwitch1AdvancedModeParameter>() : DeviceModel.GetParameter<ISwitch2AdvancedModeParameter>();
            AddToObservedParameters(_switchAdvancedModeParameter, SwitchAdvancedModeParameter_ValueChanged);

            var teachInTankStatesSection = AddSection(new DeviceGroupSectionViewModel("Teach-In tank states"));
            _helpTipServiceAllocator.Assign(teachInTankStatesSection, HelpIds.AdaptiveTeach);
            SetVisibilityCondition(teachInTankStatesSection, SwitchTriggerModeParameterBase.States.Adaptive);

            // Each teach button is added only if the device model offers that command, so this
            // section can end up with no components.
            if (DeviceModel.HasCommand<ITeachResetAdaptiveLevelCommand>())
            {
                teachInTankStatesSection.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITeachResetAdaptiveLevelCommand>()));
            }

            if (DeviceModel.HasCommand<ITeachSetAdaptiveLevelCommand>())
            {
                teachInTankStatesSection.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ITeachSetAdaptiveLevelCommand>()));
            }
        }

        /// <summary>
        /// Makes each adaptive input read-only when advanced mode is not enabled and editable when
        /// it is. For example, switching advanced mode off makes low point, high point and damping
        /// read-only, plus distance and start level when they were created.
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

        /// <summary>
        /// Builds up to two conditions: a trigger mode condition when a state is passed, and an
        /// output settings condition whenever the Switch2 output settings field is set. If both
        /// exist, they are combined with And; if only one exists, it is assigned alone; if neither
        /// exists, the section's existing VisibilityCondition is left as it was. Example: for
        /// Switch1 with state Window, only the trigger mode condition is set. For Switch2 with no
        /// state, only the non-analog output condition is set.
        /// </summary>
        private void SetVisibilityCondition(DeviceGroupSectionViewModel section, Enum triggerModeState = null)
        {
            IVisibilityCondition triggerModCondition = null;
            IVisibilityCondition outputSettingsCondition = null;
            if (triggerModeState != null)
            {
                triggerModCondition = new StateVisibilityCondition(_switchTriggerModeParameter, triggerModeState);
            }
            
            if (_switch2OutputSettingsParameter != null)
            {
                outputSettingsCondition =  new StateVisibilityCondition(_switch2OutputSettingsParameter, _nonAnalogOutputStates);
            }

            if (triggerModCondition != null && outputSettingsCondition != null)
            {
                section.VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, triggerModCondition, outputSettingsCondition);
            }
            else
            {
                if (triggerModCondition != null)
                {
                    section.VisibilityCondition = triggerModCondition;
                }
                if (outputSettingsCondition != null)
                {
                    section.VisibilityCondition = outputSettingsCondition;
                }
            }
        }
    }
}
