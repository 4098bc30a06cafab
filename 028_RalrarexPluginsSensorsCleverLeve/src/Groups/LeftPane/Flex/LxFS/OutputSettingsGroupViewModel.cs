/*
 * Builds the output settings group for flex models derived from
 * CleverLevelFlexDeviceModelLxFSBase, shown on input/output documents. InitializeComponents adds
 * the polarity combo box and an optional output circuit combo box. It also adds a PWM section
 * whose three text boxes are hidden together unless the calculated output mode is in its PWM
 * state. SetupRelevantParameterCollection gathers the parameters that the base class tracks
 * through _parameterCollection.
 */
#region

using System.Collections.Generic;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.SensorPlugin.Groups;

#endregion

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LxFS
{
    /// <summary>
    ///     The <see cref="OutputSettingsGroupViewModel" /> details parameters for the output settings
    /// </summary>
    public class OutputSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
    {
        /// <inheritdoc />
        public OutputSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.OutputSettings;

        /// <inheritdoc />
        public override int SortingIndex => 2;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Non-flex items are rejected before the device model lookup, which needs the bound
            // flex sensor x.
            if (!(item.ItemModel is IFlexSensor x))
            {
                return false;
            }

            // Any model deriving from the LxFS base class passes, so all its variants share this
            // group.
            if (!(DeviceModelManager.GetDeviceModelFor(x) is CleverLevelFlexDeviceModelLxFSBase))
            {
                return false;
            }

            // Accepts any document derived from InputOutputDocViewModelBase, not one specific
            // document type.
            return doc is InputOutputDocViewModelBase;
        }

        /// <inheritdoc />
        protected override void InitializeComponents()
        {
            // Polarity is added without a HasParameter guard, so every matching model is expected
            // to have it.
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputPolarityParameter>()));

            // The circuit parameter is optional per model; the same check in
            // SetupRelevantParameterCollection keeps the tracked collection in step with the
            // displayed controls.
            if (DeviceModel.HasParameter<DigitalOutput1CircuitParameter>())
            {
                AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel
                    .GetParameter<DigitalOutput1CircuitParameter>()));
            }

            // show all lower options only when in pwm mode
            var visibilityCondition =
                new StateVisibilityCondition(
                    DeviceModel.GetParameter<CalculatedOutputModeParameter>(),
                    CalculatedOutputModeParameter.States.PwmMode);

            // Text boxes added to this section rather than to the group directly come under the
            // PWM visibility condition.
            var section = AddSection(new DeviceGroupSectionViewModel("PWM configuration"));

            section.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PwmTimePeriodParameter>()));
            // These text boxes show the scaled zoom parameters, while the relevant collection
            // below lists AnalogZoomFromParameter and AnalogZoomToParameter.
            section.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomFromScaledParameter>()));
            section.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomToScaledParameter>()));

            // The condition is set on the section after its components are added, so the period
            // and both zoom fields are shown or hidden as one unit.
            section.VisibilityCondition = visibilityCondition;
        }

        /// <inheritdoc />
        protected override void SetupRelevantParameterCollection()
        {
            // The list has four fixed entries plus the circuit parameter when present.
            // CalculatedOutputModeParameter, which drives the PWM visibility, is not among them.
            var relevantParams = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<OutputPolarityParameter>(),
                DeviceModel.GetParameter<PwmTimePeriodParameter>(),
                DeviceModel.GetParameter<AnalogZoomFromParameter>(),
                DeviceModel.GetParameter<AnalogZoomToParameter>()
            };

            if (DeviceModel.HasParameter<DigitalOutput1CircuitParameter>())
            {
                relevantParams.Add(DeviceModel.GetParameter<DigitalOutput1CircuitParameter>());
            }

            // Replaces the base class field with a new collection built from this list.
            _parameterCollection = new ParameterCollection(relevantParams);
        }
    }
}
