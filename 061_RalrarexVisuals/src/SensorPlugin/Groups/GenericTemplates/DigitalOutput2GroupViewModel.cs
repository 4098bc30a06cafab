/*
 * Builds the group for the second digital output under a fixed title. It adds circuit and source
 * selection radio-button sections and a logic radio-box section, each only for a parameter the
 * device model has. Unlike the first-output group, section titles here are fixed and cannot be
 * replaced. Association with a document depends only on the document's type.
 */
using System.Collections.Generic;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital;
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class DigitalOutput2GroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// Matched against documents with IsInstanceOfType, so derived document types count as
        /// well.
        /// </summary>
        private readonly IEnumerable<Type> _associatedDocTypes;

        /// <inheritdoc />
        /// <param name="associatedDocTypes">
        /// Types of <see cref="IDocViewModel"/> that are associated with the current group instance.
        /// </param>
        public DigitalOutput2GroupViewModel(
            IDeviceModelManager deviceModelManager,
            IEnumerable<Type> associatedDocTypes,
            int sortingIndex = 3) : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            SortingIndex = sortingIndex;
        }

        /// <inheritdoc />
        public override string DisplayName => GroupTitles.DigitalOutput2;

        /// <inheritdoc />
        public override bool IsOnAlternativePane => false;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Ignores item; the result is false for an empty type list or a null doc.
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Each section is checked on its own, so a device with only a logic parameter gets
            // just the Logic section, and a device with none of the three parameters gets no
            // sections.
            if (DeviceModel.HasParameter<IDigitalOutput2CircuitParameter>())
            {
                var circuitSection = AddSection(new DeviceGroupSectionViewModel("Circuit"));

                var circuitRadioButtonGroupViewModel = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<IDigitalOutput2CircuitParameter>());

                circuitSection.AddComponent(circuitRadioButtonGroupViewModel);
            }

            if (DeviceModel.HasParameter<IDigitalOutput2SourceParameter>())
            {
                var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));

                var sourceSelectionRadioButtonGroupViewModel = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<IDigitalOutput2SourceParameter>());

                sourceSelectionSection.AddComponent(sourceSelectionRadioButtonGroupViewModel);
            }

            if (DeviceModel.HasParameter<IDigitalOutput2LogicParameter>())
            {
                // Logic uses a radio box component rather than the radio button groups of the two
                // sections above, as in the first-output group.
                var logicSection = AddSection(new DeviceGroupSectionViewModel("Logic"));

                var logicRadioBoxViewModel = new DeviceGroupRadioBoxViewModel(
                    DeviceModel.GetParameter<IDigitalOutput2LogicParameter>());

                logicSection.AddComponent(logicRadioBoxViewModel);
            }
        }
    }

}
