/*
 * Builds the local user interface group of a device settings view, with sections created only for
 * parameters the current device model reports. The constructor records which document types show
 * the group and completes the help id set with defaults. InitializeDeviceGroupComponents then adds
 * local teach, qTeach, LED and alignment guide sections in that order. It attaches the stored help
 * ids to the local teach and qTeach sections through the help tip allocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class LocalUserInterfaceGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// Document types this group appears in, checked against each document in
        /// IsGroupAssociatedWith.
        /// </summary>
        private readonly IEnumerable<Type> _associatedDocTypes;
        /// <summary>
        /// Help ids for the local teach and qTeach sections; the constructor fills in defaults, so
        /// both ids are set once construction finishes.
        /// </summary>
        private readonly LocalUiHelpIdSet _helpIdSet;

        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public LocalUserInterfaceGroupViewModel(IDeviceModelManager deviceModelManager,
            IEnumerable<Type> associatedDocTypes, IHelpTipServiceAllocator helpTipServiceAllocator,
            LocalUiHelpIdSet? helpIdSet = null, int sortingIndex = 0)
            : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            SortingIndex = sortingIndex;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            // A missing set becomes a new one, so the default filling that follows always has an
            // object to write into.
            _helpIdSet = helpIdSet ?? new LocalUiHelpIdSet();
            FillHelpIdSetWithDefaults();
        }

        public override string DisplayName => GroupTitles.LocalUserInterface;
        public override bool IsOnAlternativePane => false;

        /// <summary>
        /// A doc matches when it is an instance of any listed type, subclasses included. The item
        /// argument is not consulted, and an empty type list means the group never matches.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Each section is created only when its parameter exists, so a device without teach
            // parameters gets no teach sections at all.
            if (DeviceModel.HasParameter<ILocalTeachModeParameter>())
            {
                var localTeachSectionVm = AddSection(new DeviceGroupSectionViewModel("Local teach mode"));
                localTeachSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Local teach mode",
                    DeviceModel.GetParameter<ILocalTeachModeParameter>()));
                // The help id is bound to the whole section, not to the combo box inside it.
                _helpTipServiceAllocator.Assign(localTeachSectionVm, _helpIdSet.LocalTeach);
            }

            if (DeviceModel.HasParameter<IQTeachTimeOutParameter>())
            {
                var qTeachSectionVm = AddSection(new DeviceGroupSectionViewModel("qTeach settings"));
                var qTeachTimeOutParameter = DeviceModel.GetParameter<IQTeachTimeOutParameter>();
                // The qTeach timeout is shown in a text box, while the mode parameters in this
                // group use combo boxes.
                qTeachSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(qTeachTimeOutParameter));
                _helpTipServiceAllocator.Assign(qTeachSectionVm, _helpIdSet.QTeach);
            }

            // The LED section is created only when at least one of the six LED parameters exists,
            // so it never ends up empty. For example, a device reporting only
            // ILedFunctionParameter gets an LED section with a single combo box.
            if (HasLedSettings())
            {
                // Every LED combo box, not only the green one, goes into this one section, in the
                // order green, yellow, red, blue, mode, function.
                var greenLedModeSectionVm = AddSection(new DeviceGroupSectionViewModel("LED settings"));
                if (DeviceModel.HasParameter<IGreenLedModeParameter>())
                {
                    greenLedModeSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Green LED",
                        DeviceModel.GetParameter<IGreenLedModeParameter>()));
                }

                if (DeviceModel.HasParameter<IYellowLedModeParameter>())
                {
                    greenLedModeSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Yellow LED",
                        DeviceModel.GetParameter<IYellowLedModeParameter>()));
                }

                if (DeviceModel.HasParameter<IRedLedModeParameter>())
                {
                    greenLedModeSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Red LED",
                        DeviceModel.GetParameter<IRedLedModeParameter>()));
                }

                if (DeviceModel.HasParameter<IBlueLedModeParameter>())
                {
                    greenLedModeSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Blue LED",
                        DeviceModel.GetParameter<IBlueLedModeParameter>()));
                }

                if (DeviceModel.HasParameter<ILedModeParameter>())
                {
                    // The generic mode and function parameters use the constructor without an
                    // explicit label, unlike the colour-specific entries above.
                    greenLedModeSectionVm.AddComponent(
                        new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ILedModeParameter>()));
                }

                if (DeviceModel.HasParameter<ILedFunctionParameter>())
                {
                    greenLedModeSectionVm.AddComponent(
                        new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ILedFunctionParameter>()));
                }
            }

            // No help id is assigned to the LED or alignment guide sections; only the two teach
            // sections get one.
            if (HasBeamModeSettings())
            {
                var beamModeSectionVm = AddSection(new DeviceGroupSectionViewModel("Alignment guide settings"));
                if (DeviceModel.HasParameter<ILedBeamModeParameter>())
                {
                    beamModeSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel("Alignment guide",
                        DeviceModel.GetParameter<ILedBeamModeParameter>()));
                }
            }
        }

        private bool HasBeamModeSettings()
        {
            return DeviceModel.HasParameter<ILedBeamModeParameter>();
        }

        /// <summary>
        /// Checks the same six parameters the LED section adds, so the section is created exactly
        /// when at least one component will go into it.
        /// </summary>
        private bool HasLedSettings()
        {
            return DeviceModel.HasParameter<IGreenLedModeParameter>()
                   || DeviceModel.HasParameter<IYellowLedModeParameter>()
                   || DeviceModel.HasParameter<IBlueLedModeParameter>()
                   || DeviceModel.HasParameter<IRedLedModeParameter>()
                   || DeviceModel.HasParameter<ILedModeParameter>()
                   || DeviceModel.HasParameter<ILedFunctionParameter>();
        }

        /// <summary>
        /// Fills only the ids the caller left null or empty, so caller-supplied ids take precedence
        /// over these defaults.
        /// </summary>
        private void FillHelpIdSetWithDefaults()
        {
            if (_helpIdSet.LocalTeach.IsNullOrEmpty())
            {
                _helpIdSet.LocalTeach = "Visuals.LocalTeachMode";
            }

            if (_helpIdSet.QTeach.IsNullOrEmpty())
            {
                _helpIdSet.QTeach = "Visuals.QTeachSettings";
            }
        }
    }
}
