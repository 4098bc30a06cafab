/*
 * Abstract base for device group view models that build a switch-configuration form from one
 * parameter set and one set of help ids. InitializeGroupComponentsWith first builds the
 * switch-mode visibility conditions into fields, then adds sections in this order: switch points
 * (or switch mode plus counting direction), hysteresis, and logic. Every later section reads those
 * fields, so the conditions must exist before any section is built. A section is skipped when its
 * parameters are missing, and a help id is assigned only when it is non-empty.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.GroupComponents
{
    public abstract class SscConfigurationGroupBaseViewModel<T>
        : DeviceGroupBaseViewModel<T> where T : class, IDeviceModel
    {
        /// <summary>
        /// Attaches help ids to sections; it is called only for non-empty ids.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        /// <summary>
        /// Holds for the SinglePoint, Window and TwoPoint states; it gates the counting-direction
        /// box and the hysteresis and logic sections. Stays null when no switch-mode parameter is
        /// given.
        /// </summary>
        private StateVisibilityCondition _visConSwitchModeNotDisabled;
        /// <summary>
        /// Holds only for SinglePoint; it gates the single-point set-point box.
        /// </summary>
        private StateVisibilityCondition _visConSwitchModeSingle;
        /// <summary>
        /// Holds for Window and TwoPoint; it gates both set-point boxes of those modes.
        /// </summary>
        private StateVisibilityCondition _visConSwitchModeWindowAndTwoPoint;

        protected SscConfigurationGroupBaseViewModel(
            IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override int SortingIndex => 0;

        /// <summary>
        /// Builds the whole form from groupArguments; its ParameterSet and SscHelpIdSet are
        /// dereferenced without null checks.
        /// </summary>
        protected void InitializeGroupComponentsWith(SscConfigurationGroupArguments<T> groupArguments)
        {
            var p = groupArguments.ParameterSet;
            var h = groupArguments.SscHelpIdSet;

            // The Sp1 and Sp2 widths are passed as the max and min arguments of
            // CreateHysteresisVm.
            var hysteresisParameter = p.SscXHysteresisWidthParameter;
            var hysteresisSp1Parameter = p.SscXHysteresisSp1WidthParameter;
            var hysteresisSp2Parameter = p.SscXHysteresisSp2WidthParameter;

            var switchModeParameter = p.SscXSwitchModeParameter;
            var setPoint1Parameter = p.SscXSetPoint1Parameter;
            var setPoint2Parameter = p.SscXSetPoint2Parameter;

            var polarityParameter = p.SscXPolarityParameter;
            var countingDirectionParameter = p.SscXCountingDirectionParameter;

            // Must run first, because the Create methods below read the condition fields it fills.
            CreateVisibilityCondition(switchModeParameter);

            // A counting-direction parameter replaces the set-point text boxes. With it, the
            // section holds the switch-mode and counting-direction combo boxes; without it, the
            // section holds the switch-mode combo box and the set-point boxes.
            if (countingDirectionParameter == null)
            {
                CreateSwitchPointVm(setPoint1Parameter, setPoint2Parameter,
                    switchModeParameter, h.SwitchModes);
            }
            else
            {
                CreateCountingDirectionParameter(countingDirectionParameter,
                    switchModeParameter, h.SwitchModes);
            }

            // Added after the switch-point section, since sections are added in call order.
            CreateHysteresisVm(hysteresisParameter, hysteresisSp1Parameter,
                hysteresisSp2Parameter, h.Hysteresis);

            CreatePolarityVm(polarityParameter, h.Polarity);
        }

        /// <summary>
        /// Adds a "Switch points" section holding the switch-mode combo box and the
        /// counting-direction combo box. The counting-direction box carries the condition for the
        /// SinglePoint, Window and TwoPoint states.
        /// </summary>
        private void CreateCountingDirectionParameter(
            Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter countingParameter,
            Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter sscXSwitchModeParameter,
            string switchModesHelpId)
        {
            if (countingParameter == null)
                return;

            var section = AddSection(
                new DeviceGroupSectionViewModel("Switch points"));

            if (!switchModesHelpId.IsNullOrEmpty())
                _helpTipServiceAllocator.Assign(section, switchModesHelpId);

            section.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(sscXSwitchModeParameter));
            section.AddComponent(
                    new DeviceGroupTextAndComboBoxViewModel(countingParameter))
                .AddVisibilityCondition(_visConSwitchModeNotDisabled);
        }

        /// <summary>
        /// Adds a "Logic" section with a radio box for polarity. Here the whole section, not the
        /// component, carries the condition for the SinglePoint, Window and TwoPoint states.
        /// </summary>
        private void CreatePolarityVm(
            Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.ILongParameter sscXPolarityParameter,
            string polarityHelpId)
        {
            if (sscXPolarityParameter == null)
                return;

            var section = AddSection(
                new DeviceGroupSectionViewModel("Logic"));

            var polarityRadioBoxVm =
                new DeviceGroupRadioBoxViewModel(sscXPolarityParameter);

            section.AddComponent(polarityRadioBoxVm);
            section.VisibilityCondition = _visConSwitchModeNotDisabled;

            if (!polarityHelpId.IsNullOrEmpty())
                _helpTipServiceAllocator.Assign(section, polarityHelpId);
        }

        /// <summary>
        /// The single width wins: when it is non-null, only it is shown, even if max and min are
        /// both present. Otherwise max and min are both required. For example, width null, max set
        /// and min null adds no section.
        /// </summary>
        private void CreateHysteresisVm(
            ISscHysteresisWidthParameter sscXHysteresisWidthParameter,
            ISscHysteresisWidthParameter sscXHysteresisMaxWidthParameter,
            ISscHysteresisWidthParameter sscXHysteresisMinWidthParameter,
            string hysteresisHelpId)
        {
            var containsSingleHystParameters =
                sscXHysteresisWidthParameter != null;
            var containsMultiHystParameters =
                sscXHysteresisMaxWidthParameter != null &&
                sscXHysteresisMinWidthParameter != null;

            if (!containsSingleHystParameters && !containsMultiHystParameters)
                return;

            var section = AddSection(
                new DeviceGroupSectionViewModel("Hysteresis"));
            section.VisibilityCondition = _visConSwitchModeNotDisabled;

            if (!hysteresisHelpId.IsNullOrEmpty())
                _helpTipServiceAllocator.Assign(section, hysteresisHelpId);

            if (containsSingleHystParameters)
            {
                section.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(
                        sscXHysteresisWidthParameter));
            }
            else
            {
                // Min is added before max, so with the arguments from
                // InitializeGroupComponentsWith the Sp2 width is added before the Sp1 width.
                section.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(
                        sscXHysteresisMinWidthParameter));
                section.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(
                        sscXHysteresisMaxWidthParameter));
            }
        }

        /// <summary>
        /// Builds all three conditions on one switch-mode parameter; with a null parameter all
        /// three fields stay null.
        /// </summary>
        private void CreateVisibilityCondition(ISscSwitchModeParameter sscXSwitchModeParameter)
        {
            if (sscXSwitchModeParameter == null)
                return;

            var singleWindowTwoPoint = new List<Enum>
            {
                SscSwitchModeParameterBase.States.SinglePoint,
                SscSwitchModeParameterBase.States.Window,
                SscSwitchModeParameterBase.States.TwoPoint
            };
            var windowTwoPoint = new List<Enum>
            {
                SscSwitchModeParameterBase.States.Window,
                SscSwitchModeParameterBase.States.TwoPoint
            };

            _visConSwitchModeNotDisabled = new StateVisibilityCondition(
                sscXSwitchModeParameter, singleWindowTwoPoint);
            _visConSwitchModeSingle = new StateVisibilityCondition(
                sscXSwitchModeParameter, SscSwitchModeParameterBase.States.SinglePoint);
            _visConSwitchModeWindowAndTwoPoint = new StateVisibilityCondition(
                sscXSwitchModeParameter, windowTwoPoint);
        }


        /// <summary>
        /// Adds a "Switch points" section unless all three parameters are null. Set point 1 gets
        /// two separate text boxes: one gated by SinglePoint and one by Window/TwoPoint, and these
        /// conditions share no state. Set point 2 is gated by Window/TwoPoint only. For example,
        /// Window mode brings in the combo box and both set-point boxes.
        /// </summary>
        private void CreateSwitchPointVm(
            ISscSetPointParameter sscXSetPoint1Parameter,
            ISscSetPointParameter sscXSetPoint2Parameter,
            ISscSwitchModeParameter sscXSwitchModeParameter,
            string switchModesHelpId)
        {
            if (sscXSetPoint1Parameter == null && sscXSetPoint2Parameter == null &&
                sscXSwitchModeParameter == null)
            {
                return;
            }

            var section = AddSection(
                new DeviceGroupSectionViewModel("Switch points"));

            if (!switchModesHelpId.IsNullOrEmpty())
                _helpTipServiceAllocator.Assign(section, switchModesHelpId);

            var switchModeComboBoxVm =
                new DeviceGroupTextAndComboBoxViewModel(sscXSwitchModeParameter);
            var onePointVm = sscXSetPoint1Parameter == null ? null :
                new DeviceGroupTextAndTextBoxViewModel(sscXSetPoint1Parameter);
            var windowVm = sscXSetPoint1Parameter == null ? null :
                new DeviceGroupTextAndTextBoxViewModel(sscXSetPoint1Parameter);
            var twoPointVm = sscXSetPoint2Parameter == null ? null :
                new DeviceGroupTextAndTextBoxViewModel(sscXSetPoint2Parameter);

            section.AddComponent(switchModeComboBoxVm);

            if (onePointVm != null)
            {
                onePointVm.AddVisibilityCondition(_visConSwitchModeSingle);
                section.AddComponent(onePointVm);
            }

            if (windowVm != null)
            {
                windowVm.AddVisibilityCondition(_visConSwitchModeWindowAndTwoPoint);
                section.AddComponent(windowVm);
            }

            if (twoPointVm != null)
            {
                twoPointVm.AddVisibilityCondition(_visConSwitchModeWindowAndTwoPoint);
                section.AddComponent(twoPointVm);
            }
        }

        /// <summary>
        /// Re-declared abstract, so every concrete group must supply its own initializer.
        /// </summary>
        protected abstract override void InitializeDeviceGroupComponents();
    }
}
