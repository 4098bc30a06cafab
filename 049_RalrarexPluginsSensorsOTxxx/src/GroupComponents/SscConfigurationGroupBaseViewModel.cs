/*
 * Builds the configuration view for a switching signal channel (SSC) from a bundle of parameters,
 * teach actions and help tip ids, and sends static teach commands. InitializeGroupComponentsWith
 * adds sections in a fixed order: switch points, teach-in, switch counter, hysteresis, polarity,
 * time filter and minimum pulse duration. It skips any optional part whose parameter or action is
 * null. Which components show is decided by visibility conditions on the switch mode state and,
 * when present, the source selection state. Two of these conditions are kept in fields so
 * CreateOnePointTeachSection can reuse them, which means it has to run after they are built.
 * SendStaticTeachCommand selects the teach channel if needed, sends the command, waits, then
 * forces a re-read of that channel's set points.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.OTxxx.GroupComponents
{
    /// <summary>
    /// Derived groups must implement InitializeDeviceGroupComponents. The protected
    /// InitializeGroupComponentsWith and SendStaticTeachCommand are the helpers this base offers
    /// them.
    /// </summary>
    public abstract class SscConfigurationGroupBaseViewModel<T> : DeviceGroupBaseViewModel<T> where T : class, IDeviceModel
    {
        /// <summary>
        /// True while the switch mode is Hno, Hnc or TpHnc. It gates the one-point teach, SP1
        /// two-point teach and dynamic teach sections. It is assigned in
        /// InitializeGroupComponentsWith before CreateOnePointTeachSection reads it.
        /// </summary>
        private StateVisibilityCondition _visConNotDisabled;
        /// <summary>
        /// Created only when the parameter set has a source selection parameter, and otherwise left
        /// null. The null checks below then leave those components and sections without this extra
        /// condition.
        /// </summary>
        private StateVisibilityCondition _visConSourceSelected;

        protected abstract override void InitializeDeviceGroupComponents();

        /// <summary>
        /// The allocator is only used at the end of InitializeGroupComponentsWith to attach help
        /// tips to sections. The device model manager goes to the base class.
        /// </summary>
        protected SscConfigurationGroupBaseViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        /// <summary>
        /// Fixed at 0 for every group derived from this class.
        /// </summary>
        public override int SortingIndex => 0;

        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        /// <summary>
        /// Each optional parameter or action that is null makes the matching component or section
        /// be left out. Help tips are attached only after all sections exist, because they are
        /// assigned per section.
        /// </summary>
        protected void InitializeGroupComponentsWith(SscConfigurationGroupArguments<T> groupArguments)
        {
            var parameterSet = groupArguments.ParameterSet;
            var helpTipIdSet = groupArguments.HelpIdSet;

            var staticTeachSp1 = groupArguments.StaticTeachSp1Action;
            var staticTeachSp2 = groupArguments.StaticTeachSp2Action;

            var dynTeachStartSp1 = groupArguments.DynamicTeachSp1StartAction;
            var dynTeachStopSp1 = groupArguments.DynamicTeachSp1StopAction;
            var dynTeachStartSp2 = groupArguments.DynamicTeachSp2StartAction;
            var dynTeachStopSp2 = groupArguments.DynamicTeachSp2StopAction;

            var oneInTeachAction1 = groupArguments.TeachSetPoint1Tp1Action;
            var oneInTeachAction2 = groupArguments.TeachSetPoint1Tp2Action;

            var twoInTeachAction1 = groupArguments.TeachSetPoint2Tp1Action;
            var twoInTeachAction2 = groupArguments.TeachSetPoint2Tp2Action;

            var oneInTeachText = groupArguments.TextButtonSetPointStatic;
            var oneInTeachTextSp1 = groupArguments.TextButtonSetPoint1Static;
            var oneInTeachTextSp2 = groupArguments.TextButtonSetPoint2Static;

            var hysteresisParameter = parameterSet.SscXHysteresisParameter;
            var hysteresisWidthParameter = parameterSet.SscXHysteresisWidthParameter;
            var releaseDelayParameter = parameterSet.SscXReleaseDelayParameter;
            var responseDelayParameter = parameterSet.SscXResponseDelayParameter;
            var minPulseDurationParameter = parameterSet.SscXPulseDurationParameter;
            var minPulseDurationModeParameter = parameterSet.SscXPulseDurationModeParameter;
            var switchModeParameter = parameterSet.SscXSwitchModeParameter;
            var sp1Parameter = parameterSet.SscXSetPoint1Parameter;
            var sp2Parameter = parameterSet.SscXSetPoint2Parameter;
            var sscXPolarityParameter = parameterSet.SscXPolarityParameter;
            var sscXAutoResetModeParameter = parameterSet.Ssc4AutoResetModeParameter;
            var sourceSelectionParameter = parameterSet.Ssc4SourceSelectionParameter;
            var teachPointOffsetParameter = parameterSet.TeachPointOffsetParameter;
            var teachChannelStateParameter = parameterSet.TeachStateParameter;
            var sscXCounterResetCommand = parameterSet.SscXCounterResetCommand;
            var switchModeHelpTipId = helpTipIdSet.SwitchModes;
            var helpTipId = helpTipIdSet.Hysteresis;
            var polarityParameterHelpTipId = helpTipIdSet.Polarity;
            var timerParameterHelpTipId = helpTipIdSet.TimeFilter;

            // The switch mode drives visibility. Hno shows the single set point layout
            // (visConSp1State), while Hnc and TpHnc show the two set point layout
            // (visConSp2State). For example, with mode Hnc the single set point box is hidden and
            // the SP1 and SP2 boxes are shown. In any other mode all three are hidden.
            _visConNotDisabled = new StateVisibilityCondition(switchModeParameter, new List<Enum>{ SscSwitchModeParameterBase.States.Hno , SscSwitchModeParameterBase.States.Hnc, SscSwitchModeParameterBase.States.TpHnc });
            var visConSp1State = new StateVisibilityCondition(switchModeParameter, SscSwitchModeParameterBase.States.Hno);
            var visConSp2State = new StateVisibilityCondition(switchModeParameter, new List<Enum>{ SscSwitchModeParameterBase.States.Hnc, SscSwitchModeParameterBase.States.TpHnc });

            // Components tied to this condition show only while the source selection is Both or
            // Ssc3Ssc4.
            if (sourceSelectionParameter != null)
            {
                _visConSourceSelected = new StateVisibilityCondition(sourceSelectionParameter, new List<Enum> {Ssc4SourceSelectionParameter.States.Both, Ssc4SourceSelectionParameter.States.Ssc3Ssc4});
            }

            var setPointSection = AddSection(new DeviceGroupSectionViewModel("Switch points"));
            var switchModeParameterViewModel = new DeviceGroupTextAndComboBoxViewModel("Switching mode", switchModeParameter);
                
            if (_visConSourceSelected != null)
            {
                switchModeParameterViewModel.AddVisibilityCondition(_visConSourceSelected);
            }

            // Both text boxes edit sp1Parameter but carry different conditions, so only one of
            // them is visible at a time: singleSetPoint in Hno, setPoint1Parameter in Hnc or
            // TpHnc.
            var singleSetPoint = new DeviceGroupTextAndTextBoxViewModel(sp1Parameter);
            var setPoint1Parameter = new DeviceGroupTextAndTextBoxViewModel((sp1Parameter));

            singleSetPoint.AddVisibilityCondition(visConSp1State);
            setPoint1Parameter.AddVisibilityCondition(visConSp2State);

            // The source selection combo box goes into the section before the switch mode combo
            // box.
            if (sourceSelectionParameter != null)
            {
                setPointSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Source selection", sourceSelectionParameter));
            }

            setPointSection.AddComponent(switchModeParameterViewModel);

            setPointSection.AddComponent(singleSetPoint);
            setPointSection.AddComponent(setPoint1Parameter);

            // The SP2 box exists only when the parameter set has an SP2 parameter, and it is shown
            // only in the two set point modes.
            if (sp2Parameter != null)
            {
                var setPoint2ForDoubleSwitchPointParameter = new DeviceGroupTextAndTextBoxViewModel(sp2Parameter);
                setPoint2ForDoubleSwitchPointParameter.AddVisibilityCondition(visConSp2State);

                setPointSection.AddComponent(setPoint2ForDoubleSwitchPointParameter);
            }

            // The two-point and dynamic teach sections are built inside this block. They therefore
            // appear only if at least one static teach action exists. With only dynamic actions
            // and no static action, no teach section is added at all.
            var isStaticSp1ButtonActionAvailable = staticTeachSp1 != null;
            var isStaticSp2ButtonActionAvailable = staticTeachSp2 != null;

            if (isStaticSp1ButtonActionAvailable || isStaticSp2ButtonActionAvailable)
            {
                // The general button uses the SP1 action and is shown in Hno. The per-point
                // buttons are shown in Hnc or TpHnc.
                var staticTeachSwitchPointViewModel = new DeviceGroupButtonViewModel(oneInTeachText, staticTeachSp1);
                var staticTeachSwitchPoint1Vm = new DeviceGroupButtonViewModel(oneInTeachTextSp1, staticTeachSp1);
                var staticTeachSwitchPoint2Vm = new DeviceGroupButtonViewModel(oneInTeachTextSp2, staticTeachSp2);

                staticTeachSwitchPointViewModel.AddVisibilityCondition(visConSp1State);
                staticTeachSwitchPoint1Vm.AddVisibilityCondition(visConSp2State);
                staticTeachSwitchPoint2Vm.AddVisibilityCondition(visConSp2State);

                // The general button is always added to the one-point section. Each per-point
                // button is added only if its own action is non-null.
                CreateOnePointTeachSection(teachPointOffsetParameter, staticTeachSwitchPointViewModel, isStaticSp1ButtonActionAvailable, staticTeachSwitchPoint1Vm, isStaticSp2ButtonActionAvailable, staticTeachSwitchPoint2Vm);

                // A two-point section needs both TP1 and TP2 actions. The SP1 section follows
                // _visConNotDisabled, but the SP2 section follows visConSp2State because SP2
                // exists only in the two set point modes.
                if (oneInTeachAction1 != null && oneInTeachAction2 != null)
                {
                    var twoPointTeachSection = AddSection(new DeviceGroupSectionViewModel("Static SP1 2-Point teach-in"));
                    twoPointTeachSection.VisibilityCondition = _visConNotDisabled;

                    twoPointTeachSection.AddComponent(new DeviceGroupButtonViewModel("Teach SP1 TP1 ", oneInTeachAction1));
                    twoPointTeachSection.AddComponent(new DeviceGroupButtonViewModel("Teach SP1 TP2 ", oneInTeachAction2));
                }

                if (twoInTeachAction1 != null && twoInTeachAction2 != null)
                {
                    var twoPointTeachSection = AddSection(new DeviceGroupSectionViewModel("Static SP2 2-Point teach-in"));
                    twoPointTeachSection.VisibilityCondition = visConSp2State;

                    twoPointTeachSection.AddComponent(new DeviceGroupButtonViewModel("Teach SP2 TP1 ", twoInTeachAction1));
                    twoPointTeachSection.AddComponent(new DeviceGroupButtonViewModel("Teach SP2 TP2 ", twoInTeachAction2));
                }

                // Dynamic teach needs both a start and a stop action. When SP2 dynamic teach also
                // exists, the SP1 titles name SP1 explicitly; otherwise the generic titles
                // "Dynamic teach-in" and "Start dynamic teach" are used.
                var dynamicTeachAvailableSp1 = dynTeachStartSp1 != null && dynTeachStopSp1 != null;
                var dynamicTeachAvailableSp2 = dynTeachStartSp2 != null && dynTeachStopSp2 != null;

                if (dynamicTeachAvailableSp1)
                {
                    var dynTeachSp1Section = AddSection(new DeviceGroupSectionViewModel(dynamicTeachAvailableSp2 ? "Dynamic SP1 teach-in" : "Dynamic teach-in"));
                    dynTeachSp1Section.VisibilityCondition = _visConNotDisabled;

                    dynTeachSp1Section.AddComponent(new DeviceGroupButtonViewModel(dynamicTeachAvailableSp2 ? "Start dyn. SP1 teach" : "Start dynamic teach", dynTeachStartSp1));
                    dynTeachSp1Section.AddComponent(new DeviceGroupButtonViewModel(dynamicTeachAvailableSp2 ? "Stop dyn. SP1 teach" : "Stop dynamic teach", dynTeachStopSp1));
                }

                if (dynamicTeachAvailableSp2)
                {
                    var dynTeachSp2Section = AddSection(new DeviceGroupSectionViewModel("Dynamic SP2 teach-in"));
                    dynTeachSp2Section.VisibilityCondition = _visConNotDisabled;

                    dynTeachSp2Section.AddComponent(new DeviceGroupButtonViewModel("Start dyn. SP2 teach", dynTeachStartSp2));
                    dynTeachSp2Section.AddComponent(new DeviceGroupButtonViewModel("Stop dyn. SP2 teach", dynTeachStopSp2));
                }
            }

            // The toggle maps On and Off to its two positions. It is appended to the switch points
            // section after the set point boxes and follows the source selection condition.
            if (sscXAutoResetModeParameter != null)
            {
                var autoResetParameterViewModel = new DeviceGroupTextAndToggleSwitchViewModel("Auto reset source", sscXAutoResetModeParameter, Ssc4AutoResetModeParameter.States.On, Ssc4AutoResetModeParameter.States.Off);
                autoResetParameterViewModel.AddVisibilityCondition(_visConSourceSelected);
                setPointSection.AddComponent(autoResetParameterViewModel);
            }

            // The button's task delegate wraps the synchronous send and returns
            // Task.CompletedTask. The command is therefore sent before the delegate returns, and
            // there is nothing to await.
            if (sscXCounterResetCommand != null)
            {
                var switchCounterSection = AddSection(new DeviceGroupSectionViewModel("Switch counter"));

                if (_visConSourceSelected != null)
                {
                    switchCounterSection.VisibilityCondition = _visConSourceSelected;
                }

                switchCounterSection.AddComponent(new DeviceGroupButtonViewModel("Reset switch counter", () => { ResetSscXCounter(sscXCounterResetCommand); return Task.CompletedTask; }));
            }

            // The hysteresis section is created by whichever of the two parameters exists first.
            // If neither exists it stays null, and the help tip assignment below skips it.
            DeviceGroupSectionViewModel hysteresisSection = null;

            if (hysteresisParameter != null)
            {
                hysteresisSection = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));
                var hysteresisParameterViewModel = new DeviceGroupRadioButtonsViewModel(hysteresisParameter);

                hysteresisSection.AddComponent(hysteresisParameterViewModel);
            }

            if (hysteresisWidthParameter != null)
            {
                if (hysteresisSection == null)
                {
                    hysteresisSection = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));
                }

                hysteresisSection.AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(hysteresisWidthParameter, false));
            }

            // The polarity and time filter sections are always added. Each gets the source
            // selection condition only when that condition exists.
            var polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));

            if (_visConSourceSelected != null)
            {
                polaritySection.VisibilityCondition = _visConSourceSelected;
            }

            var polarityParameterViewModel = new DeviceGroupRadioBoxViewModel(sscXPolarityParameter);
            polaritySection.AddComponent(polarityParameterViewModel);

            var timeFilterSection = AddSection(new DeviceGroupSectionViewModel("Time filter"));

            if (_visConSourceSelected != null)
            {
                timeFilterSection.VisibilityCondition = _visConSourceSelected;
            }

            var responseDelayParameterViewModel = new DeviceGroupTextAndTextBoxViewModel(responseDelayParameter);
            var releaseDelayParameterViewModel = new DeviceGroupTextAndTextBoxViewModel(releaseDelayParameter);
            timeFilterSection.AddComponent(responseDelayParameterViewModel);
            timeFilterSection.AddComponent(releaseDelayParameterViewModel);

            // When a pulse duration mode parameter exists, the duration moves to its own section
            // next to the mode radio buttons with the label "Time". Otherwise the duration box is
            // appended to the time filter section after the two delays.
            if (minPulseDurationModeParameter != null)
            {
                var minPulseSection = AddSection(new DeviceGroupSectionViewModel("Minimum pulse duration"));

                if (_visConSourceSelected != null)
                {
                    minPulseSection.VisibilityCondition = _visConSourceSelected;
                }

                var minPulseDurationModeParameterViewModel = new DeviceGroupRadioButtonsViewModel(minPulseDurationModeParameter);
                var minPulseDurationParameterViewModel = new DeviceGroupTextAndTextBoxViewModel("Time", minPulseDurationParameter);

                minPulseSection.AddComponent(minPulseDurationModeParameterViewModel);
                minPulseSection.AddComponent(minPulseDurationParameterViewModel);
            }
            else
            {
                var minPulseDurationParameterViewModel = new DeviceGroupTextAndTextBoxViewModel(minPulseDurationParameter);
                timeFilterSection.AddComponent(minPulseDurationParameterViewModel);
            }

            // A help tip is assigned only for a non-empty id. Of the four sections, only the
            // hysteresis section can be null at this point.
            if (!switchModeHelpTipId.IsNullOrEmpty() && setPointSection != null) _helpTipServiceAllocator.Assign(setPointSection, switchModeHelpTipId);
            if (!helpTipId.IsNullOrEmpty() && hysteresisSection != null) _helpTipServiceAllocator.Assign(hysteresisSection, helpTipId);
            if (!polarityParameterHelpTipId.IsNullOrEmpty() && polaritySection != null) _helpTipServiceAllocator.Assign(polaritySection, polarityParameterHelpTipId);
            if (!timerParameterHelpTipId.IsNullOrEmpty() && timeFilterSection != null) _helpTipServiceAllocator.Assign(timeFilterSection, timerParameterHelpTipId);
        }

        /// <summary>
        /// Example: with Sp1 required, the teach channel is switched to Sp1 if it is not already
        /// active, and the command is sent. After 500 ms SSC1 set point 1 is re-read, and SSC1 set
        /// point 2 too if the device has it.
        /// </summary>
        protected async Task SendStaticTeachCommand(IDeviceCommand command, Enum requiredTeachChannelState)
        {
            SetTeachChannelStateIfNecessary(requiredTeachChannelState);

            await command.SendCommandAsync();

            // The forced reads happen only after the send has completed and this fixed pause has
            // passed.
            await Task.Delay(500);
            // Only Sp1 and Sp2 trigger a refresh, of the SSC1 and SSC2 set points respectively.
            // Any other state sends the command without re-reading anything.
            if (requiredTeachChannelState.Equals(TeachChannelSelectionParameter.States.Sp1))
            {
                DeviceModel.GetParameter<ISsc1SetPoint1Parameter>().ForceUpdate();
                if (DeviceModel.IsParameterAttached<ISsc1SetPoint2Parameter>())
                {
                    DeviceModel.GetParameter<ISsc1SetPoint2Parameter>().ForceUpdate();
                }
            }
            else if (requiredTeachChannelState.Equals(TeachChannelSelectionParameter.States.Sp2))
            {
                DeviceModel.GetParameter<ISsc2SetPoint1Parameter>().ForceUpdate();
                if (DeviceModel.IsParameterAttached<ISsc2SetPoint2Parameter>())
                {
                    DeviceModel.GetParameter<ISsc2SetPoint2Parameter>().ForceUpdate();
                }
            }
        }

        /// <summary>
        /// Does nothing on devices without a teach channel selection parameter. It writes the state
        /// only when it differs from the active one, so repeated teaches on the same channel cause
        /// no extra write.
        /// </summary>
        private void SetTeachChannelStateIfNecessary(Enum requiredState)
        {
            if (!DeviceModel.IsParameterAttached<ITeachChannelSelectionParameter>()) return;

            var parameter = DeviceModel.GetParameter<ITeachChannelSelectionParameter>();
            if (!parameter.IsStateActive(requiredState))
            {
                parameter.SetActiveState(requiredState);
            }
        }

        /// <summary>
        /// Reads _visConNotDisabled, so it must be called after that field is assigned. Components
        /// are added in this order: offset box, general button, then whichever per-point buttons
        /// are available.
        /// </summary>
        private void CreateOnePointTeachSection(ITeachPointOffsetParameter teachPointOffsetParameter, DeviceGroupButtonViewModel staticTeachSwitchPointVm, 
            bool setPoint1CanBeTeachedStatic, DeviceGroupButtonViewModel staticTeachSwitchPoint1Vm, 
            bool setPoint2CanBeTeachedstatic, DeviceGroupButtonViewModel staticTeachSwitchPoint2Vm)
        {
            var onePointTeachSection = AddSection(new DeviceGroupSectionViewModel("Static 1-Point teach-in"));
            onePointTeachSection.VisibilityCondition = _visConNotDisabled;

            var offSetParameterViewModel = new DeviceGroupTextAndTextBoxViewModel(teachPointOffsetParameter);
            onePointTeachSection.AddComponent(offSetParameterViewModel);
            onePointTeachSection.AddComponent(staticTeachSwitchPointVm);

            if (setPoint1CanBeTeachedStatic)
            {
                onePointTeachSection.AddComponent(staticTeachSwitchPoint1Vm);
            }

            if (setPoint2CanBeTeachedstatic)
            {
                onePointTeachSection.AddComponent(staticTeachSwitchPoint2Vm);
            }
        }

        /// <summary>
        /// Sends the reset synchronously. It uses no instance state, which is why it is static.
        /// </summary>
        private static void ResetSscXCounter(IDeviceCommand sscXCounterResetCommand)
        {
            sscXCounterResetCommand.SendCommand();
        }
    }
}
