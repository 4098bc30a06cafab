/*
 * Builds the analog-output group shown on input/output documents, in two sections. The "Invalid
 * value handling" section pairs the dropout-behaviour combo box with a hold-time text box. The
 * "Analog output" section holds min and max output points, a button that runs the set-to-max-range
 * command, a high/low-active toggle and an output-type combo box. Both sections are created, and
 * receive their help tips, inside InitializeDeviceGroupComponents.
 */
using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using OutputTypeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc.OutputTypeParameter;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.Parametrization
{
    public class OutputAndFilterGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>, IHaveDeviceAccessRestriction
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        /// <summary>
        /// Holds the analog-output section. It is null until InitializeDeviceGroupComponents
        /// assigns it.
        /// </summary>
        private DeviceGroupSectionViewModel _analogOutputSectionVm;
        public OutputAndFilterGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // A null allocator fails here at construction instead of later, when sections are
            // built and tips assigned.
            _helpTipServiceAllocator = helpTipServiceAllocator ?? throw new ArgumentNullException(nameof(helpTipServiceAllocator));
        }

        /// <inheritdoc cref="IDeviceGroup.DisplayName" />
        public override string DisplayName => GroupTitles.AnalogOutput;

        /// <inheritdoc cref="IDeviceGroup.SortingIndex" />
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is InputOutputDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The section collects dropout settings under the title "Invalid value handling".
            DeviceGroupSectionViewModel dropoutDelaySectionVm = AddSection(new DeviceGroupSectionViewModel("Invalid value handling"));
            _helpTipServiceAllocator.Assign(dropoutDelaySectionVm, "OM60.InvalidValueHandling");

            var dropoutCharacteristicComboBoxVm = new DeviceGroupTextAndComboBoxViewModel("Value after dropout",
                DeviceModel.GetParameter<DropoutBehaviourParameter>());
            // The hold time is requested through the IDropoutTimeParameter interface, so whichever
            // implementation the device model registers is bound.
            var dropoutTimeTexBoxVm = new DeviceGroupTextAndTextBoxViewModel("Hold last value for", DeviceModel.GetParameter<IDropoutTimeParameter>());
            dropoutDelaySectionVm.AddComponent(dropoutCharacteristicComboBoxVm);
            dropoutDelaySectionVm.AddComponent(dropoutTimeTexBoxVm);

            _analogOutputSectionVm = AddSection(new DeviceGroupSectionViewModel("Analog output"));
            _helpTipServiceAllocator.Assign(_analogOutputSectionVm, "OM60.OutputFilterAnalogOutput");
            // Min and max output points are also resolved by interface rather than by concrete
            // type.
            var minOutputPointTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMinOutputPointParameter>());
            var maxOutputPointTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMaxOutputPointParameter>());
            // The button is bound to a command, not a parameter, so pressing it runs the device
            // command directly.
            var setToMaxRangeButtonVm = new DeviceGroupButtonViewModel("Set to max. range", DeviceModel.GetCommand<SetAnalogOutScaleToMaxCommand>());
            // HighActive and LowActive are passed as the two states this switch toggles between,
            // in that order.
            var analogOutCharacteristicVm = new DeviceGroupTextAndToggleSwitchViewModel(DeviceModel.GetParameter<OutputCharacteristicParameter>(),
                OutputCharacteristicParameter.States.HighActive, OutputCharacteristicParameter.States.LowActive);
            // OutputTypeParameter resolves through the using alias to the InputOutput.Output.Misc
            // type.
            var outputTypeComboBoxVm = new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<OutputTypeParameter>());
            _analogOutputSectionVm.AddComponent(minOutputPointTextBoxVm);
            _analogOutputSectionVm.AddComponent(maxOutputPointTextBoxVm);
            _analogOutputSectionVm.AddComponent(setToMaxRangeButtonVm);
            _analogOutputSectionVm.AddComponent(analogOutCharacteristicVm);
            _analogOutputSectionVm.AddComponent(outputTypeComboBoxVm);
        }
    }
}
