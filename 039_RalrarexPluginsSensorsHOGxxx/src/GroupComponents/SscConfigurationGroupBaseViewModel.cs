/*
 * Builds the configuration sections of a device group view model around an SSC state parameter,
 * with one section per feature, each with a help tip and a visibility condition tied to a state. A
 * derived class implements InitializeDeviceGroupComponents and calls
 * InitializeGroupComponentsWith, which stores the state parameter and runs CreateStateVm.
 * CreateStateVm adds the Function and Test mode sections, then calls the speed, direction,
 * standstill and event builders in that order. Each builder reads parameters from the base class's
 * DeviceModel and wraps them in text box, toggle, combo box or radio box view models. Polarity
 * sections are added only when the SwitchTypeParameter is not in its SolidState state.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Monitoring;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.GroupComponents
{
    /// <summary>
    /// T is limited to reference types implementing IDeviceModel. The same T is passed to the base
    /// group and to SscConfigurationGroupArguments.
    /// </summary>
    public abstract class SscConfigurationGroupBaseViewModel<T> : Ralrarex.Visuals.SensorPlugin.Groups.DeviceGroupBaseViewModel<T> where T : class, IDeviceModel
    {
        /// <summary>
        /// Set once in the constructor. Every section builder uses it to attach a help id to the
        /// section it has just added.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// CreateSpeedMonitorSection overwrites both limit fields on each call. After
        /// initialization they hold the pair from the last speed section built, Speed monitor C.
        /// Dispose releases this pair.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _lowerLimitVm;
        private DeviceGroupTextAndTextBoxViewModel _upperLimitVm;

        /// <summary>
        /// Set by InitializeGroupComponentsWith before any section is built. Every
        /// StateVisibilityCondition in the group is created from it.
        /// </summary>
        private HogSscStateParameter _sscSourceParameter;

        //constructor


        protected SscConfigurationGroupBaseViewModel(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModelManager deviceModelManager,
                                                     IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override int SortingIndex => 2;



        //Methods
        public override void Dispose()
        {
            // The null-conditional calls cover a group that is disposed before any speed section
            // has been built, when both fields are still null. base.Dispose runs last.
            _lowerLimitVm?.Dispose();
            _upperLimitVm?.Dispose();
            base.Dispose();
        }


        /// <summary>
        /// Re-declared abstract so that each derived group must supply its own initialization. The
        /// sections in this class are built only when that code calls
        /// InitializeGroupComponentsWith.
        /// </summary>
        protected override abstract void InitializeDeviceGroupComponents();

        protected void InitializeGroupComponentsWith(SscConfigurationGroupArguments<T> groupArguments)
        {
            // The explicit cast throws InvalidCastException if the arguments carry a state
            // parameter of another type. A null value passes the cast unchanged.
            _sscSourceParameter = (HogSscStateParameter) groupArguments.SscStateParameter;
            // Must follow the assignment above, because CreateStateVm and every builder it calls
            // read _sscSourceParameter.
            CreateStateVm();
        }

        private void CreateStateVm()
        {
            // Function is added first, but it receives its combo box only after the Test mode
            // section exists. That combo box is bound to the same state parameter that drives
            // every visibility condition below.
            var functionSectionVm = AddSection( new DeviceGroupSectionViewModel("Function"));
            _helpTipServiceAllocator.Assign(functionSectionVm, HelpIds.Function);

            var stateCombobox = new DeviceGroupComboBoxViewModel(_sscSourceParameter);
            // Built from the state parameter and its TestMode state, then used only as the Test
            // mode section's visibility condition.
            var isTestMode = new StateVisibilityCondition(_sscSourceParameter,  HogSscStateParameter.States.TestMode);
            var testModeSection = AddSection( new DeviceGroupSectionViewModel("Test mode"));
            _helpTipServiceAllocator.Assign(testModeSection, HelpIds.TestMode);
            // The toggle's two positions map to TestModeParameter AlwaysOn and AlwaysOff.
            testModeSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<TestModeParameter>(), 
                                                                                   TestModeParameter.States.AlwaysOn,
                                                                                   TestModeParameter.States.AlwaysOff));
            testModeSection.VisibilityCondition = isTestMode;

            functionSectionVm.AddComponent(stateCombobox);
            // The builders run in a fixed order. Sections are therefore added as Speed A to C,
            // Direction, Standstill, then the event sections, each followed by its polarity
            // section when one is built.
            CreateSpeedMonitorSections(_sscSourceParameter);
            CreateDirectionMonitorSection(_sscSourceParameter);
            CreateStandstillMonitorSection(_sscSourceParameter);
            CreateEventSection(_sscSourceParameter);
        }


        private void CreateEventSection(HogSscStateParameter conditionParameter)
        {
            // One condition instance is shared by the three event sections and the event polarity
            // section.
            var isEvent = new StateVisibilityCondition(conditionParameter, HogSscStateParameter.States.Events);

            var eventSection = AddSection( new DeviceGroupSectionViewModel("Device status"));
            _helpTipServiceAllocator.Assign(eventSection, HelpIds.DeviceStatus);
            eventSection.VisibilityCondition = isEvent;
            // Parameters are looked up by interface type, while the On and Off toggle states come
            // from the concrete classes' States enums.
            eventSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOutputStatusEventParameter>(),
                                                                                OutputStatusEventParameter.States.On,
                                                                                OutputStatusEventParameter.States.Off));
            eventSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<ISensorStatusEventParameter>(),
                                                                                SensorStatusEventParameter.States.On,
                                                                                SensorStatusEventParameter.States.Off));

            var temperatureSection = AddSection( new DeviceGroupSectionViewModel("Temperature event"));
            _helpTipServiceAllocator.Assign(temperatureSection, HelpIds.TemperatureEvent);
            temperatureSection.VisibilityCondition = isEvent;
            temperatureSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<ITemperatureEventParameter>(),
                                                                                      TemperatureEventParameter.States.On,
                                                                                      TemperatureEventParameter.States.Off));
            // Temperature unit gets a combo box, and the minimum and maximum temperatures get text
            // boxes.
            temperatureSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.ITemperatureUnitParameter>()));
            temperatureSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMinTemperatureParameter>()));
            temperatureSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMaxTemperatureParameter>()));

            var operationSection = AddSection( new DeviceGroupSectionViewModel("Operation event"));
            _helpTipServiceAllocator.Assign(operationSection, HelpIds.OperationEvent);
            operationSection.VisibilityCondition = isEvent;
            operationSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<IOperationEventParameter>(),
                                                                                    OperationEventParameter.States.On,
                                                                                    OperationEventParameter.States.Off));
            // The two threshold view models go into the Operation event section after its toggle,
            // lifetime first and then revolution.
            var lifetimeTresholdVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<LifetimeTresholdParameter>());
            operationSection.AddComponent(lifetimeTresholdVm);
            var revolutionTresholdVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<RevolutionTresholdParameter>());
            operationSection.AddComponent(revolutionTresholdVm);
         
            // Receives isEvent, so the event polarity section has the same visibility condition as
            // the event sections.
            CreateAlternateNamePolarityVm(DeviceModel.GetParameter<EventPolarityParameter>(), isEvent);
        }

        private void CreateStandstillMonitorSection(IHogSscStateParameter conditionParameter)
        {
            var standstillMonitorSection = AddSection( new DeviceGroupSectionViewModel("Standstill monitor"));
            _helpTipServiceAllocator.Assign(standstillMonitorSection, HelpIds.StandstillMonitor);
            // The state is passed in as an interface, but the condition pairs it with the concrete
            // Standstill state.
            var isStandstill = new StateVisibilityCondition(conditionParameter, HogSscStateParameter.States.Standstill);
            standstillMonitorSection.VisibilityCondition = isStandstill;
            standstillMonitorSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<StandstillDwellTimeParameter>()));
            standstillMonitorSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<StandstillPositionWindowParameter>()));

            // Added after the dwell time and position window section. It shares isStandstill.
            CreateAlternateNamePolarityVm(DeviceModel.GetParameter<StandStillPolarityParameter>(), isStandstill);
        }


        private void CreateDirectionMonitorSection(IHogSscStateParameter conditionParameter)
        {
            var directionSection = AddSection( new DeviceGroupSectionViewModel("Direction monitor"));
            _helpTipServiceAllocator.Assign(directionSection, HelpIds.DirectionMonitor);
            var isDirection = new StateVisibilityCondition(conditionParameter, HogSscStateParameter.States.Direction);
            directionSection.VisibilityCondition = isDirection;
            directionSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<DirectionHysteresisParameter>()));


            // Direction is the only monitor with two polarity sections: an alternate-name one for
            // DirectionPolarityParameter and a plain radio box for DirectionStartupParameter. Both
            // share isDirection, and both are skipped for solid-state switches.
            CreateAlternateNamePolarityVm(DeviceModel.GetParameter<DirectionPolarityParameter>(), isDirection);
            CreatePolarityVm(DeviceModel.GetParameter<DirectionStartupParameter>(), isDirection);
        }


        private void CreateSpeedMonitorSections(IHogSscStateParameter conditionParameter)
        {
            
            // Each set gathers the five per-monitor parameters by their concrete types. The three
            // sets differ only in their Speed1, Speed2 or Speed3 prefix.
            var speed1ParamSet = new SpeedMonitorParameterSet()
                                 {
                                     UpperLimitParameter = DeviceModel.GetParameter<Speed1UpperLimitParameter>(),
                                     LowerLimitParameter = DeviceModel.GetParameter<Speed1LowerLimitParameter>(),
                                     SpeedHysteresisMaxParameter = DeviceModel.GetParameter<Speed1HysteresisMaxParameter>(),
                                     InvertParameter = DeviceModel.GetParameter<Speed1PolarityParameter>(),
                                     DelayParameter = DeviceModel.GetParameter<Speed1DelayParameter>()
                                 };
            var speed2ParamSet = new SpeedMonitorParameterSet()
                                 {
                                     UpperLimitParameter = DeviceModel.GetParameter<Speed2UpperLimitParameter>(),
                                     LowerLimitParameter = DeviceModel.GetParameter<Speed2LowerLimitParameter>(),
                                     SpeedHysteresisMaxParameter = DeviceModel.GetParameter<Speed2HysteresisMaxParameter>(),
                                     InvertParameter = DeviceModel.GetParameter<Speed2PolarityParameter>(),
                                     DelayParameter = DeviceModel.GetParameter<Speed2DelayParameter>()
                                 };

            var speed3ParamSet = new SpeedMonitorParameterSet()
                                 {
                                     UpperLimitParameter = DeviceModel.GetParameter<Speed3UpperLimitParameter>(),
                                     LowerLimitParameter = DeviceModel.GetParameter<Speed3LowerLimitParameter>(),
                                     SpeedHysteresisMaxParameter = DeviceModel.GetParameter<Speed3HysteresisMaxParameter>(),
                                     InvertParameter = DeviceModel.GetParameter<Speed3PolarityParameter>(),
                                     DelayParameter = DeviceModel.GetParameter<Speed3DelayParameter>()
                                 };


            // Each call pairs a parameter set with its state. For example, speed2ParamSet with
            // Speed2 yields the section titled Speed monitor B.
            CreateSpeedMonitorSection(speed1ParamSet, conditionParameter, HogSscStateParameter.States.Speed1);
            CreateSpeedMonitorSection(speed2ParamSet, conditionParameter, HogSscStateParameter.States.Speed2);
            CreateSpeedMonitorSection(speed3ParamSet, conditionParameter, HogSscStateParameter.States.Speed3);
        }

        private void CreateSpeedMonitorSection(SpeedMonitorParameterSet paramSet, IHogSscStateParameter conditionParameter, HogSscStateParameter.States conditionState)
        {
            // Speed1 maps to A and Speed2 to B. The discard arm gives C for Speed3 and for any
            // other state passed in.
            var title = conditionState switch
                        {
                            HogSscStateParameter.States.Speed1 => "Speed monitor A",
                            HogSscStateParameter.States.Speed2 => "Speed monitor B",
                            _ => "Speed monitor C"
                        };
            var speedSection = AddSection( new DeviceGroupSectionViewModel(title));
            // All three speed sections share the help id HelpIds.SpeedMonitor.
            _helpTipServiceAllocator.Assign(speedSection, HelpIds.SpeedMonitor);
            var isSpeedX = new StateVisibilityCondition(conditionParameter, conditionState);
            speedSection.VisibilityCondition = isSpeedX;
            // Stored in the fields rather than locals, so each call replaces the previous
            // section's pair.
            _upperLimitVm = new DeviceGroupTextAndTextBoxViewModel(paramSet.UpperLimitParameter);
            _lowerLimitVm = new DeviceGroupTextAndTextBoxViewModel(paramSet.LowerLimitParameter);
            speedSection.AddComponent(_upperLimitVm);
            speedSection.AddComponent(_lowerLimitVm);
            // The hysteresis and delay text boxes follow the upper and lower limits, in that
            // order.
            speedSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(paramSet.SpeedHysteresisMaxParameter));
            speedSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(paramSet.DelayParameter));
            
            // The polarity section uses the same isSpeedX instance as its speed section.
            CreateAlternateNamePolarityVm(paramSet.InvertParameter, isSpeedX);
        }
        /// <summary>
        /// Adds a radio box section whose two polarity states are shown as High active and Low
        /// active. With a null or empty title, the parameter's own Title is used. No caller in this
        /// class passes a title.
        /// </summary>
        private void CreateAlternateNamePolarityVm(IPolarityParameter sscXPolarityParameter, StateVisibilityCondition visCon, string title = null)
        {
            // For a solid-state switch type the method returns before anything is added. Neither
            // the section nor its help tip is created.
            if (DeviceModel.GetParameter<SwitchTypeParameter>().IsStateActive(SwitchTypeParameter.States.SolidState))
            {
                return;
            }

            if (title.IsNullOrEmpty())
            {
                title = sscXPolarityParameter.Title;
            }

            var invertSection = AddSection( new DeviceGroupSectionViewModel(title));
            const PolarityParameterBase.States outputActiveHighState = PolarityParameterBase.States.HighActive;
            const PolarityParameterBase.States outputActiveLowState = PolarityParameterBase.States.LowActive;
            // The keys are typed as System.Enum so the dictionary matches the radio box view
            // model's parameter. Each key's string replaces that state's displayed name.
            var alternateNamesDic = new Dictionary<System.Enum, string>
                                    {
                                        {outputActiveHighState, "High active"},
                                        {outputActiveLowState, "Low active"}
                                    };
            _helpTipServiceAllocator.Assign(invertSection, HelpIds.Logic);
            // The radio box gets the polarity parameter, the label map and true.
            invertSection.AddComponent(new DeviceGroupRadioBoxWithAlternateNamesViewModel(sscXPolarityParameter, alternateNamesDic, true));
            // The condition is set after the component is added. It is the caller's instance,
            // shared with the monitor section.
            invertSection.VisibilityCondition = visCon;
        }

        /// <summary>
        /// Uses the same solid-state guard and title fallback as CreateAlternateNamePolarityVm. It
        /// differs in that it shows the parameter's states under their own names and assigns no
        /// help tip.
        /// </summary>
        private void CreatePolarityVm(IPolarityParameter sscXPolarityParameter, StateVisibilityCondition visCon, string title = null)
        {
            if (DeviceModel.GetParameter<SwitchTypeParameter>().IsStateActive(SwitchTypeParameter.States.SolidState))
            {
                return;
            }
            if (title.IsNullOrEmpty())
            {
                title = sscXPolarityParameter.Title;
            }

            var functionSection = AddSection( new DeviceGroupSectionViewModel(title));
            // A plain radio box with no alternate-name map, bound directly to the given polarity
            // parameter.
            functionSection.AddComponent(new DeviceGroupRadioBoxViewModel(sscXPolarityParameter));
            // Receives the caller's condition, which is isDirection for the one call in this
            // class.
            functionSection.VisibilityCondition = visCon;
        }
    }
}
