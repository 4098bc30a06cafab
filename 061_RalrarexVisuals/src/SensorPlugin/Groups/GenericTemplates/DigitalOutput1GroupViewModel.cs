/*
 * Builds the group for the first digital output. It adds circuit and source selection sections
 * with radio buttons and a logic section with a radio box, each only when the device model has the
 * matching parameter. The display name is chosen during initialization, depending on whether the
 * device also has a second digital output. Section titles come from GetSectionTitle, which uses an
 * alternative title given to the constructor when it is non-empty and a fixed default otherwise.
 * Association with a document is decided by the document's type alone.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Common.Utils;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class DigitalOutput1GroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// Never null after construction, because a missing argument is replaced by a new default
        /// instance; GetSectionTitle reads it without a null check.
        /// </summary>
        private readonly DigitalOutputAlternativeTitles _alternativeSectionTitles;
        private readonly IEnumerable<Type> _associatedDocTypes;

        /// <summary>
        /// Initializes a new instance of the <see cref="DigitalOutput1GroupViewModel"/> class.
        /// </summary>
        /// <param name="associatedDocTypes">
        /// Types of <see cref="IDocViewModel"/> that are associated with the current group instance.
        /// </param>
        /// <param name="alternativeSectionTitles">
        /// Existence of this argument indicates sections title replacement for this particular device group:
        ///     - If device model contains <see cref="IDigitalOutput1CircuitParameter"/>, its parameter section should
        ///     have title of <see cref="DigitalOutputAlternativeTitles.AlternativeCircuitTitle"/> if nonnull
        ///     - If device model contains <see cref="IDigitalOutput1SourceParameter"/>, its parameter section should
        ///     have title of <see cref="DigitalOutputAlternativeTitles.AlternativeSourceSelectionTitle"/> if nonnull
        ///     - If device model contains <see cref="IDigitalOutput1LogicParameter"/>, its parameter section should
        ///     have title of <see cref="DigitalOutputAlternativeTitles.AlternativeLogicTitle"/> if nonnull
        /// </param>
        public DigitalOutput1GroupViewModel(
            IDeviceModelManager deviceModelManager,
            IEnumerable<Type> associatedDocTypes,
            DigitalOutputAlternativeTitles alternativeSectionTitles = null,
            int sortingIndex = 1) : base(deviceModelManager)
        {
            _alternativeSectionTitles = alternativeSectionTitles ?? new DigitalOutputAlternativeTitles();
            _associatedDocTypes = associatedDocTypes;
            SortingIndex = sortingIndex;
        }

        /// <inheritdoc />
        public override bool IsOnAlternativePane => false;

        /// <inheritdoc />
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Matches when doc is an instance of any listed type, subclasses included; the item is
            // not consulted, and an empty list never matches.
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        /// <inheritdoc />
        protected override void InitializeDeviceGroupComponents()
        {
            // Runs before any section is added, since DisplayName has no fixed value in this class
            // and depends on the device model available here.
            InitializeDisplayName();

            if (DeviceModel.HasParameter<IDigitalOutput1CircuitParameter>())
            {
                var circuitSection = AddSection(new DeviceGroupSectionViewModel(GetSectionTitle(Section.Circuit)));

                var circuitRadioButtonGroupViewModel = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<IDigitalOutput1CircuitParameter>());

                circuitSection.AddComponent(circuitRadioButtonGroupViewModel);
            }

            if (DeviceModel.HasParameter<IDigitalOutput1SourceParameter>())
            {
                var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel(GetSectionTitle(Section.SourceSelection)));

                var sourceSelectionRadioButtonGroupViewModel = new DeviceGroupRadioButtonsViewModel(
                    DeviceModel.GetParameter<IDigitalOutput1SourceParameter>());

                sourceSelectionSection.AddComponent(sourceSelectionRadioButtonGroupViewModel);
            }

            if (DeviceModel.HasParameter<IDigitalOutput1LogicParameter>())
            {
                var logicSection = AddSection(new DeviceGroupSectionViewModel(GetSectionTitle(Section.Logic)));

                var logicRadioBoxViewModel = new DeviceGroupRadioBoxViewModel(
                    DeviceModel.GetParameter<IDigitalOutput1LogicParameter>());

                logicSection.AddComponent(logicRadioBoxViewModel);
            }
        }

        private void InitializeDisplayName()
        {
            // Example: a device that also has a second digital output gets
            // GroupTitles.DigitalOutput1, which tells it apart from the second-output group; a
            // device with one output gets the plain GroupTitles.DigitalOutput.
            DisplayName = DeviceModel.HasDigitalOutput2()
                ? GroupTitles.DigitalOutput1
                : GroupTitles.DigitalOutput;

            // Raised by hand because DisplayName is assigned after construction, so observers of
            // the property see the value chosen here.
            NotifyOfPropertyChange(nameof(DisplayName));
        }

        private string GetSectionTitle(Section section)
        {
            switch (section)
            {
                case Section.Circuit:
                    // When AlternativeCircuitTitle is null or empty, the section is titled
                    // Circuit; any other text replaces the default unchanged, and the two cases
                    // below follow the same rule.
                    return string.IsNullOrEmpty(_alternativeSectionTitles.AlternativeCircuitTitle)
                        ? "Circuit"
                        : _alternativeSectionTitles.AlternativeCircuitTitle;

                case Section.SourceSelection:
                    return string.IsNullOrEmpty(_alternativeSectionTitles.AlternativeSourceSelectionTitle)
                        ? "Source selection"
                        : _alternativeSectionTitles.AlternativeSourceSelectionTitle;

                case Section.Logic:
                    return string.IsNullOrEmpty(_alternativeSectionTitles.AlternativeLogicTitle)
                        ? "Logic"
                        : _alternativeSectionTitles.AlternativeLogicTitle;

                // Not reached with the three members of Section; it returns an empty title rather
                // than throwing.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Private keys for the three title slots that GetSectionTitle looks up.
        /// </summary>
        private enum Section
        {
            Circuit,
            SourceSelection,
            Logic
        }
    }

}
