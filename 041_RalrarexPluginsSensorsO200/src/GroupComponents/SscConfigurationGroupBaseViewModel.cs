/*
 * Builds the configuration panel of an Ssc channel from one bundle of arguments: parameters, help
 * topics, teach actions and button texts. Derived groups supply the concrete model and arguments
 * through InitializeDeviceGroupComponents, and InitializeGroupComponentsWith turns them into
 * sections in a fixed order. That order is switch points, optional teach sections, switch counter,
 * hysteresis, polarity, time filter and optional pulse duration. Controls that depend on the
 * switching mode get StateVisibilityCondition objects on the switch mode parameter, so one panel
 * serves every mode. Teach and reset actions are plain synchronous delegates, wrapped by AsTask
 * into the Func<Task> form the buttons take, and help topics are attached to sections last.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.O200.GroupComponents
{
    public abstract class SscConfigurationGroupBaseViewModel<T>
        : DeviceGroupBaseViewModel<T>
        where T : class, IDeviceModel
    {
        #region Fields

        /// <summary>
        /// Used only at the end of InitializeGroupComponentsWith to attach help topics to sections
        /// that were built.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        #endregion

        #region Protected members

        /// <summary>
        /// Derived groups fill the panel here, with InitializeGroupComponentsWith as the shared
        /// builder they can call with their own argument set.
        /// </summary>
        protected abstract override void InitializeDeviceGroupComponents();
        
        protected SscConfigurationGroupBaseViewModel(
            IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }
        
        #endregion
        
        #region Public members

        /// <summary>
        /// A fixed index of 0 for every derived group.
        /// </summary>
        public override int SortingIndex => 0;
        
        #endregion

        #region Private members
        
        /// <summary>
        /// Sections appear in the order of the AddSection calls, so moving a block reorders the
        /// panel. Parameters and actions that are null make their controls or sections drop out,
        /// while the polarity, time filter, set point 1, switch mode, delay and pulse duration
        /// parameters are used without a null check.
        /// </summary>
        protected void InitializeGroupComponentsWith(SscConfigurationGroupArguments<T> groupArguments)
        {
            var parameterSet = groupArguments.ParameterSet;
            var helpIdSet = groupArguments.HelpIdSet;

            var staticTeachSp1Action = groupArguments.StaticTeachSp1Action;
            var staticTeachSp2Action = groupArguments.StaticTeachSp2Action;
            var dynamicTeachStartAction = groupArguments.DynamicTeachStartAction;
            var dynamicTeachStopAction = groupArguments.DynamicTeachStopAction;

            var teachSetPoint1Tp1Action = groupArguments.TeachSetPoint1Tp1Action;
            var teachSetPoint1Tp2Action = groupArguments.TeachSetPoint1Tp2Action;

            var textButtonSetPointStatic = groupArguments.TextButtonSetPointStatic;
            var textButtonSetPoint1Static = groupArguments.TextButtonSetPoint1Static;
            var textButtonSetPoint2Static = groupArguments.TextButtonSetPoint2Static;
            var alternativeSwitchPoint1Text = groupArguments.AlternativeSwitchPoint1Text;

            var sscXHysteresisParameter = parameterSet.SscXHysteresisParameter;
            var sscXWidthParameter = parameterSet.SscXWidthParameter;
            var sscXReleaseDelayParameter = parameterSet.SscXReleaseDelayParameter;
            var sscXResponseDelayParameter = parameterSet.SscXResponseDelayParameter;
            var sscXPulseDurationParameter = parameterSet.SscXPulseDurationParameter;
            var sscXPulseDurationModeParameter = parameterSet.SscXPulseDurationModeParameter;
            var sscXSwitchModeParameter = parameterSet.SscXSwitchModeParameter;
            var sscXSetPoint1Parameter = parameterSet.SscXSetPoint1Parameter;
            var sscXSetPoint2Parameter = parameterSet.SscXSetPoint2Parameter;
            var sscXPolarityParameter = parameterSet.SscXPolarityParameter;
            var ssc4SourceSelectionParameter = parameterSet.Ssc4SourceSelectionParameter;
            var ssc4AutoResetModeParameter = parameterSet.Ssc4AutoResetModeParameter;

            var backGroundToleranceParameter = parameterSet.BackGroundToleranceParameter;
            var teachPointOffsetParameter = parameterSet.TeachPointOffsetParameter;
            var teachStateParameter = parameterSet.TeachStateParameter;

            var sscXCounterResetCommand = parameterSet.SscXCounterResetCommand;

            var switchModeHelpTopic = helpIdSet.SwitchModes;
            var hysteresisHelpTopic = helpIdSet.Hysteresis;
            var polarityHelpTopic = helpIdSet.Polarity;
            var timeFilterHelpTopic = helpIdSet.TimeFilter;

            var switchPointSection = AddSection(new DeviceGroupSectionViewModel(@"Switch points"));
            var switchModeComboBox = new DeviceGroupTextAndComboBoxViewModel(@"Switching mode", sscXSwitchModeParameter);
            // The label falls back from the alternative text to the parameter's own title and then
            // to an empty string, so a missing title never leaves the label null.
            var setPoint1TextBox = new DeviceGroupTextAndTextBoxViewModel(alternativeSwitchPoint1Text ?? sscXSetPoint1Parameter.Title ?? @"", sscXSetPoint1Parameter);
            // Binds the same set point 1 parameter a second time, with the parameter's own label.
            // This box shows in Window and Tolerance modes, and the one above only in
            // AdjustableSwitchPoint mode, so at most one of the two is visible for a given mode.
            var windowSizeTextBox = new DeviceGroupTextAndTextBoxViewModel(sscXSetPoint1Parameter);
            var setPoint2TextBox = default(DeviceGroupTextAndTextBoxViewModel);
            var backGroundToleranceTextBox = default(DeviceGroupTextAndTextBoxViewModel);
            var teachPointOffsetTextBox = default(DeviceGroupTextAndTextBoxViewModel);
            // Optional parameters leave their box null, and each null box is skipped when the
            // section is filled below.
            if (sscXSetPoint2Parameter is not null)
                setPoint2TextBox = new DeviceGroupTextAndTextBoxViewModel(sscXSetPoint2Parameter);
            if (backGroundToleranceParameter is not null)
                backGroundToleranceTextBox = new DeviceGroupTextAndTextBoxViewModel(backGroundToleranceParameter);
            if (teachPointOffsetParameter is not null)
                teachPointOffsetTextBox = new DeviceGroupTextAndTextBoxViewModel(teachPointOffsetParameter);
            // Window and Tolerance both use the set point pair, so they share one visibility
            // condition.
            var dependentSwitchPointStates = new List<Enum> {
                SscSwitchModeParameterBase.States.Window,
                SscSwitchModeParameterBase.States.Tolerance
            };
            var staticStateInputVisibilityCondition = new StateVisibilityCondition(
                sscXSwitchModeParameter, SscSwitchModeParameterBase.States.AdjustableSwitchPoint);
            var dependentStateInputVisibilityCondition = new StateVisibilityCondition(
                sscXSwitchModeParameter, dependentSwitchPointStates);
            setPoint1TextBox.AddVisibilityCondition(staticStateInputVisibilityCondition);
            windowSizeTextBox.AddVisibilityCondition(dependentStateInputVisibilityCondition);

            var sourceSelectionComboBox = default(DeviceGroupTextAndComboBoxViewModel);
            // Built only when the parameter exists, and added before the switch mode box so it
            // heads the section.
            if (ssc4SourceSelectionParameter is not null)
                sourceSelectionComboBox = new DeviceGroupTextAndComboBoxViewModel("Source selection", ssc4SourceSelectionParameter);

            if (ssc4SourceSelectionParameter is not null)
                switchPointSection.AddComponent(sourceSelectionComboBox);
            
            switchPointSection.AddComponent(switchModeComboBox);
            switchPointSection.AddComponent(setPoint1TextBox);
            switchPointSection.AddComponent(windowSizeTextBox);

            if (setPoint2TextBox is not null)
            {
                // Set point 2 is only meaningful with a pair of points, so it follows the
                // Window/Tolerance condition.
                setPoint2TextBox.AddVisibilityCondition(dependentStateInputVisibilityCondition);
                switchPointSection.AddComponent(setPoint2TextBox);
            }

            if (backGroundToleranceTextBox is not null)
            {
                // Background tolerance belongs to the single adjustable switch point and is hidden
                // in the window modes.
                backGroundToleranceTextBox.AddVisibilityCondition(staticStateInputVisibilityCondition);
                switchPointSection.AddComponent(backGroundToleranceTextBox);
            }

            // No teach controls at all unless at least one static teach action is present. The
            // teach point offset box is then never placed, even if its parameter exists.
            var teachButtonsAvailable = staticTeachSp1Action is not null || staticTeachSp2Action is not null;
            
            if (teachButtonsAvailable)
            {
                // Dynamic teach needs both start and stop. With only one of them, no dynamic
                // section is built and static teach stays inside the switch point section.
                var indluceDynamicTeaching = dynamicTeachStartAction is not null && dynamicTeachStopAction is not null;
                
                // This button and the TP1 button below run the same set point 1 action under
                // different texts. Their visibility conditions show this one in
                // AdjustableSwitchPoint mode and the TP1 button in Window/Tolerance mode. A null
                // action gives a null command.
                var teachSP1TP1Button = 
                    new DeviceGroupButtonViewModel(textButtonSetPointStatic, AsTask(staticTeachSp1Action));
                var teachTP1Button = 
                    new DeviceGroupButtonViewModel(textButtonSetPoint1Static, AsTask(staticTeachSp1Action));
                var teachTP2Button = 
                    new DeviceGroupButtonViewModel(textButtonSetPoint2Static, AsTask(staticTeachSp2Action));
                
                teachSP1TP1Button.AddVisibilityCondition(staticStateInputVisibilityCondition);
                teachTP1Button.AddVisibilityCondition(dependentStateInputVisibilityCondition);
                teachTP2Button.AddVisibilityCondition(dependentStateInputVisibilityCondition);

                // With dynamic teach the static buttons get their own section, which can later
                // take its own visibility condition. Without it they are appended to the switch
                // point section.
                var staticTeachingSection = indluceDynamicTeaching 
                    ? AddSection(new DeviceGroupSectionViewModel("Static 1-point teach")) 
                    : switchPointSection;

                if (teachPointOffsetTextBox is not null)
                {
                    teachPointOffsetTextBox.AddVisibilityCondition(staticStateInputVisibilityCondition);
                    staticTeachingSection.AddComponent(teachPointOffsetTextBox);
                }

                // Added whenever teach buttons are available, whether or not staticTeachSp1Action
                // is set. The TP1 and TP2 buttons below are added only for the actions that exist.
                staticTeachingSection.AddComponent(teachSP1TP1Button);

                if (staticTeachSp1Action is not null)
                    staticTeachingSection.AddComponent(teachTP1Button);

                if (staticTeachSp2Action is not null)
                    staticTeachingSection.AddComponent(teachTP2Button);

                // The 2-point section is built only when both set point 1 teach actions exist, and
                // the whole section is tied to AdjustableSwitchPoint mode.
                if (teachSetPoint1Tp1Action is not null && teachSetPoint1Tp2Action is not null)
                {
                    var static2PointTeachingSection = AddSection(new DeviceGroupSectionViewModel("Static 2-point teach"));
                    static2PointTeachingSection.VisibilityCondition = staticStateInputVisibilityCondition;

                    var teachSP1TP1SpecialTeachButton = new DeviceGroupButtonViewModel(
                        "Teach SP1 TP1 ", AsTask(teachSetPoint1Tp1Action));
                    var teachSP1TP2SpecialTeachButton = new DeviceGroupButtonViewModel(
                        "Teach SP1 TP2 ", AsTask(teachSetPoint1Tp2Action));
                    static2PointTeachingSection.VisibilityCondition = staticStateInputVisibilityCondition;
                    teachSP1TP1SpecialTeachButton.AddVisibilityCondition(staticStateInputVisibilityCondition);
                    teachSP1TP2SpecialTeachButton.AddVisibilityCondition(staticStateInputVisibilityCondition);
                    static2PointTeachingSection.AddComponent(teachSP1TP1SpecialTeachButton);
                    static2PointTeachingSection.AddComponent(teachSP1TP2SpecialTeachButton);
                }

                if (indluceDynamicTeaching)
                {
                    var dynamicTeachingSection = AddSection(new DeviceGroupSectionViewModel("Dynamic teach"));
                    var dynamicTeachStartButton = new DeviceGroupButtonViewModel(
                        "Start dynamic teach", AsTask(dynamicTeachStartAction));
                    var dynamicTeachStopButton = new DeviceGroupButtonViewModel(
                        "Stop dynamic teach", AsTask(dynamicTeachStopAction));
                    // Covers all three switch-point modes, so the dynamic and static teach
                    // sections hide in any other switching mode. Setting the static section's
                    // condition here never touches the switch point section, because in this
                    // branch staticTeachingSection is a separate section.
                    var enableDisableStates = new List<Enum>
                    {
                        SscSwitchModeParameterBase.States.Window,
                        SscSwitchModeParameterBase.States.AdjustableSwitchPoint,
                        SscSwitchModeParameterBase.States.Tolerance
                    };
                    var dynamicEnableDisableVisibilityCondition = new StateVisibilityCondition(
                        sscXSwitchModeParameter, enableDisableStates);
                    dynamicTeachingSection.VisibilityCondition = dynamicEnableDisableVisibilityCondition;
                    staticTeachingSection.VisibilityCondition = dynamicEnableDisableVisibilityCondition;
                    // Without the teach state parameter the start and stop buttons are left out,
                    // though the dynamic section itself has already been added.
                    if (teachStateParameter is not null)
                    {
                        dynamicTeachingSection.AddComponent(dynamicTeachStartButton);
                        dynamicTeachingSection.AddComponent(dynamicTeachStopButton);
                    }
                }
            }

            if (ssc4AutoResetModeParameter is not null)
            {
                // Goes into the switch point section after everything added there so far, so it
                // follows the static teach controls when dynamic teach is absent.
                switchPointSection.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Auto reset source", ssc4AutoResetModeParameter,
                    Ssc4AutoResetModeParameter.States.On, Ssc4AutoResetModeParameter.States.Off));
            }

            if (sscXCounterResetCommand is not null)
            {
                var resetSection = AddSection(new DeviceGroupSectionViewModel(@"Switch counter"));
                // The lambda captures the command, so the button always sends the command given in
                // this argument set.
                resetSection.AddComponent(new DeviceGroupButtonViewModel(@"Reset switch counter", AsTask(() => ResetSscXCounter(sscXCounterResetCommand))));
            }

            // Stays null when there is no hysteresis parameter, which makes the help assignment
            // below skip it.
            var hysteresisSection = default(DeviceGroupSectionViewModel);
            if (sscXHysteresisParameter is not null)
            {
                hysteresisSection = AddSection(new DeviceGroupSectionViewModel(@"Hysteresis"));
                var hysteresisRadioButtons = new DeviceGroupRadioButtonsViewModel(sscXHysteresisParameter);
                hysteresisSection.AddComponent(hysteresisRadioButtons);
            }

            var polaritySection = AddSection(new DeviceGroupSectionViewModel(@"Polarity"));
            var polarityRadioBox = new DeviceGroupRadioBoxViewModel(sscXPolarityParameter);
            polaritySection.AddComponent(polarityRadioBox);

            var timeFilterSection = AddSection(new DeviceGroupSectionViewModel(@"Time filter"));
            var responseDelayTextBox = new DeviceGroupTextAndTextBoxViewModel(sscXResponseDelayParameter);
            var releaseDelayTextBox = new DeviceGroupTextAndTextBoxViewModel(sscXReleaseDelayParameter);
            timeFilterSection.AddComponent(responseDelayTextBox);
            timeFilterSection.AddComponent(releaseDelayTextBox);

            // With a pulse duration mode parameter, the duration gets its own section with mode
            // radio buttons and a box labelled "Time". Otherwise the duration box is appended to
            // the time filter section after both delays.
            if (sscXPulseDurationModeParameter is not null)
            {
                var pulseDurationSection = AddSection(new DeviceGroupSectionViewModel(@"Minimum pulse duration"));
                var pulseDurationRadioButton = new DeviceGroupRadioButtonsViewModel(sscXPulseDurationModeParameter);
                var pulseDurationTextBox = new DeviceGroupTextAndTextBoxViewModel(@"Time", sscXPulseDurationParameter);
                pulseDurationSection.AddComponent(pulseDurationRadioButton);
                pulseDurationSection.AddComponent(pulseDurationTextBox);
            }
            else
            {
                var pulseDurationTextBox = new DeviceGroupTextAndTextBoxViewModel(sscXPulseDurationParameter);
                timeFilterSection.AddComponent(pulseDurationTextBox);
            }

            // A help topic is attached only when its text is non-empty and its section exists. Of
            // these sections, only the hysteresis one is null in the code above, when its
            // parameter is absent.
            if (!StringEx.IsNullOrEmpty(switchModeHelpTopic) && switchPointSection is not null)
                _helpTipServiceAllocator.Assign(switchPointSection, switchModeHelpTopic);

            if (!StringEx.IsNullOrEmpty(hysteresisHelpTopic) && hysteresisSection is not null)
                _helpTipServiceAllocator.Assign(hysteresisSection, hysteresisHelpTopic);

            if (!StringEx.IsNullOrEmpty(polarityHelpTopic) && polaritySection is not null)
                _helpTipServiceAllocator.Assign(polaritySection, polarityHelpTopic);

            if (!StringEx.IsNullOrEmpty(timeFilterHelpTopic) && timeFilterSection is not null)
                _helpTipServiceAllocator.Assign(timeFilterSection, timeFilterHelpTopic);
        }

        private static void ResetSscXCounter(IDeviceCommand sscXCounterResetCommand)
        {
            // The command is sent synchronously, and the reset button's task completes once this
            // returns.
            sscXCounterResetCommand.SendCommand();
        }

        /// <summary>
        /// The buttons run a task; the group's actions run at once, so the task is done when the
        /// action returns (none for no action).
        /// </summary>
        private static Func<Task> AsTask(Action action)
        {
            if (action is null)
                return null;
            // Since the action runs before the completed task is returned, an exception from it is
            // thrown straight to the caller of the Func instead of coming back as a faulted task.
            return () =>
            {
                action();
                return Task.CompletedTask;
            };
        }
        
        #endregion
    }
}
