/*
 * Builds the "Output and filter" group, which is shown in monitoring and parametrization docs and
 * sorts at index 2. InitializeDeviceGroupComponents adds seven sections: precision filter, invalid
 * value handling, analog output, switch points, hysteresis, polarity and SSC 1 signal source. For
 * each section it creates and registers the section, assigns a help-tip key through the allocator,
 * then adds controls bound to device model parameters or commands. Some controls carry visibility
 * conditions tied to a chosen state of another parameter, so they show or hide as the user changes
 * that parameter's value.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Length;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Median;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Filter.Precision;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Plugins.Sensors.OMxx.Docs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;

namespace Ralrarex.Plugins.Sensors.OMxx.Groups.Parametrization
{
    public class OutputAndFilterGroupViewModel : DeviceGroupBaseViewModel<OMxxDeviceModelBase>, IHaveDeviceAccessRestriction
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Only this section is kept in a field; the other sections live as locals inside
        /// InitializeDeviceGroupComponents.
        /// </summary>
        private DeviceGroupSectionViewModel _analogOutputSectionVm;

        public OutputAndFilterGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // InitializeDeviceGroupComponents calls Assign on every section without a null check,
            // so a missing allocator is rejected here at construction.
            _helpTipServiceAllocator = helpTipServiceAllocator ?? throw new ArgumentNullException(nameof(helpTipServiceAllocator));
        }

        public override string DisplayName => GroupTitles.OutputAndFilter;

        /// <summary>
        /// Orders this group relative to other groups, for example after the Overall group at index
        /// 0.
        /// </summary>
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            // Each section follows the same steps: create it, register it through AddSection,
            // assign its help-tip key, then add its controls.
            var filterSectionVm = AddSection(new DeviceGroupSectionViewModel("Precision filter"));
            _helpTipServiceAllocator.Assign(filterSectionVm, "OMxx.OutputFilterPrecisionFilter");

            // The combo box selects the filter type, and its current state decides whether the two
            // length boxes below are visible.
            var filterTypeComboBoxVm = new DeviceGroupComboBoxViewModel(DeviceModel.GetParameter<PrecisionFilterParameter>());
            var filterLengthTextTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AverageFilterLengthParameter>());
            var filterMedianLengthTextTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<FilterMedianLengthParameter>());

            // Both length boxes share one condition instance, so they appear together only while
            // the precision filter is in its Custom state. For any other filter state, both boxes
            // stay hidden.
            var visibilityCondition = new StateVisibilityCondition(
                DeviceModel.GetParameter<PrecisionFilterParameter>(),
                PrecisionFilterParameter.States.Custom);
            filterLengthTextTextBoxVm.AddVisibilityCondition(visibilityCondition);
            filterMedianLengthTextTextBoxVm.AddVisibilityCondition(visibilityCondition);

            filterSectionVm.AddComponent(filterTypeComboBoxVm);
            filterSectionVm.AddComponent(filterLengthTextTextBoxVm);
            filterSectionVm.AddComponent(filterMedianLengthTextTextBoxVm);

            var invalidValueHandlingSectionVm = AddSection(new DeviceGroupSectionViewModel("Invalid value handling"));
            _helpTipServiceAllocator.Assign(invalidValueHandlingSectionVm, "OMxx.InvalidValueHandling");

            // These two controls get explicit labels and no visibility condition, so the hold time
            // box is visible whatever dropout behaviour is selected.
            var dropoutBehaviourComboBoxVm = new DeviceGroupTextAndComboBoxViewModel("Value after dropout", DeviceModel.GetParameter<DropoutBehaviourParameter>());
            var dropoutTimeTextTextBoxVm = new DeviceGroupTextAndTextBoxViewModel("Hold last value for", DeviceModel.GetParameter<IDropoutTimeParameter>());

            invalidValueHandlingSectionVm.AddComponent(dropoutBehaviourComboBoxVm);
            invalidValueHandlingSectionVm.AddComponent(dropoutTimeTextTextBoxVm);

            _analogOutputSectionVm = AddSection(new DeviceGroupSectionViewModel("Analog output"));
            _helpTipServiceAllocator.Assign(_analogOutputSectionVm, "OMxx.OutputFilterAnalogOutput");

            // The start and end points are plain text boxes; the button below offers a one-step
            // way to set the output scale to its maximum range.
            var analogOutputRangeStartPointVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMinOutputPointParameter>());
            var analogOutputRangeEndPointVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMaxOutputPointParameter>());
            // The button is bound to a device command object, not to a local handler method as the
            // reset button in the Overall group is. Pressing it sends that command to the device.
            var analogOutputResetButtonVm = new DeviceGroupButtonViewModel("Set to max. range", DeviceModel.GetCommand<SetAnalogOutScaleToMaxCommand>());
            // The toggle switch offers exactly two positions, mapped to the NormallyDeenergized
            // and NormallyEnergized states of the output characteristic parameter.
            var analogOutputCharacteristicVm = new DeviceGroupTextAndToggleSwitchViewModel(
                DeviceModel.GetParameter<OutputCharacteristicParameter>(),
                OutputCharacteristicParameter.States.NormallyDeenergized,
                OutputCharacteristicParameter.States.NormallyEnergized);
            var analogOutputTypeComboBoxVm = new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputTypeParameter>());

            _analogOutputSectionVm.AddComponent(analogOutputRangeStartPointVm);
            _analogOutputSectionVm.AddComponent(analogOutputRangeEndPointVm);
            _analogOutputSectionVm.AddComponent(analogOutputResetButtonVm);
            _analogOutputSectionVm.AddComponent(analogOutputCharacteristicVm);
            _analogOutputSectionVm.AddComponent(analogOutputTypeComboBoxVm);

            var switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch points"));
            _helpTipServiceAllocator.Assign(switchPointsSectionVm, "OMxx.OutputFilterSwitchPoints");

            // The switch mode selection drives the visibility of the three point boxes. In a mode
            // that is neither distance measurement nor window monitoring, all three boxes are
            // hidden.
            var switchModeComboBox = new DeviceGroupComboBoxViewModel(DeviceModel.GetParameter<Ssc1SwitchModeParameter>());
            var switchPointTextTextBoxVm = new DeviceGroupTextAndTextBoxViewModel("Switch point", DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>());
            var nearPointTextTextBoxVm = new DeviceGroupTextAndTextBoxViewModel("Near point", DeviceModel.GetParameter<Ssc1SetPoint2FloatParameter>());
            var farPointTextTextBoxVm = new DeviceGroupTextAndTextBoxViewModel("Far point", DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>());

            // The single switch point box is tied to the distance measurement state of the switch
            // mode.
            var visibilityCondition2 = new StateVisibilityCondition(
                DeviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                Ssc1SwitchModeParameter.States.DistanceMeasurement);
            // Near and far point boxes share one condition and appear together, only in
            // window monitoring mode.
            var visibilityCondition3 = new StateVisibilityCondition(
                DeviceModel.GetParameter<Ssc1SwitchModeParameter>(),
                Ssc1SwitchModeParameter.States.WindowMonitoring);
            switchPointTextTextBoxVm.AddVisibilityCondition(visibilityCondition2);
            nearPointTextTextBoxVm.AddVisibilityCondition(visibilityCondition3);
            farPointTextTextBoxVm.AddVisibilityCondition(visibilityCondition3);

            switchPointsSectionVm.AddComponent(switchModeComboBox);
            switchPointsSectionVm.AddComponent(switchPointTextTextBoxVm);
            switchPointsSectionVm.AddComponent(nearPointTextTextBoxVm);
            switchPointsSectionVm.AddComponent(farPointTextTextBoxVm);

            var hysteresisSectionVm = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));
            _helpTipServiceAllocator.Assign(hysteresisSectionVm, "OMxx.OutputFilterHysteresis");

            // The hysteresis, polarity and signal source sections each hold a single control and
            // use no visibility conditions.
            hysteresisSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<HysteresisValueParameter>()));

            var polaritySectionVm = AddSection(new DeviceGroupSectionViewModel("Polarity"));
            _helpTipServiceAllocator.Assign(polaritySectionVm, "OMxx.OutputFilterPolarity");

            // The polarity parameter is presented as radio boxes, not as a combo box.
            polaritySectionVm.AddComponent(new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<Ssc1PolarityParameter>()));

            var signalSourceSectionVm = AddSection(new DeviceGroupSectionViewModel("SSC 1 output signal source"));
            _helpTipServiceAllocator.Assign(signalSourceSectionVm, "OMxx.OutputFilterSignalSource");

            signalSourceSectionVm.AddComponent(new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<DigitalOutput1SourceParameter>()));
        }
    }
}
