/*
 * Builds the measurement data channel group of a device settings view from whichever MDC
 * parameters the device model reports. The constructor binds an optional help id to the group
 * itself and makes sure a help id set exists, defaulting only the source id.
 * InitializeDeviceGroupComponents adds a source selection section and an MDC descriptor section
 * when their parameters exist, and keeps both sections in fields. It then calls AssignHelpIds,
 * which attaches help ids only to sections that were actually created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Common.SensorPlugin.Mdc;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class MdcGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        private readonly IEnumerable<Type> _associatedDocTypes;
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Not null once the constructor returns: a caller-supplied set is kept as it is, otherwise
        /// a default set is created.
        /// </summary>
        private MdcHelpIdSet? _mdcHelpIdSet;
        /// <summary>
        /// These section fields stay null when their section is not built, and AssignHelpIds relies
        /// on that to skip the section.
        /// </summary>
        private DeviceGroupSectionViewModel? _mdcDescriptorSectionVm;
        private DeviceGroupSectionViewModel? _sourceSelectionSectionVm;

        public MdcGroupViewModel(IDeviceModelManager deviceModelManager, IEnumerable<Type> associatedDocTypes,
            IHelpTipServiceAllocator helpTipServiceAllocator, MdcHelpIdSet? mdcHelpIdSet = null,
            string? helpId = null, int sortingIndex = 2)
            : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            SortingIndex = sortingIndex;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _mdcHelpIdSet = mdcHelpIdSet;
            // The optional helpId is attached to the whole group, separately from the per-section
            // ids held in the help id set.
            if (!helpId.IsNullOrEmpty())
            {
                _helpTipServiceAllocator.Assign(this, helpId!);
            }

            // A caller-supplied set is used unchanged, even if its source id is empty; the default
            // is created only when no set is given.
            if (_mdcHelpIdSet != null)
            {
                return;
            }

            // The default sets only the source id, so the descriptor section gets no help id
            // unless the caller passes a set with MdcDescriptor filled in.
            _mdcHelpIdSet = new MdcHelpIdSet()
            {
                MdcSource = "Visuals.MdcSource",
            };
        }

        public override string DisplayName => GroupTitles.MeasurementDataChannel;
        public override bool IsOnAlternativePane => false;

        /// <summary>
        /// True when the doc is an instance of any listed type, subclasses included; the item
        /// argument is ignored and an empty list never matches.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        protected override void InitializeDeviceGroupComponents()
        {
            if (DeviceModel.HasParameter<IMdcSourceParameter>())
            {
                _sourceSelectionSectionVm = AddSection(new DeviceGroupSectionViewModel("Source selection"));
                // The source parameter is presented as radio buttons, in a section holding this
                // single component.
                var source =
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<IMdcSourceParameter>());
                _sourceSelectionSectionVm.AddComponent(source);
            }

            // The descriptor section exists only if at least one of the four descriptor parameters
            // is present. Each present parameter adds a text block component in the order min
            // range, max range, unit, scale exponent.
            if (HasMdcDescriptor())
            {
                _mdcDescriptorSectionVm = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));
                if (DeviceModel.HasParameter<IMdcMinRangeParameter>())
                {
                    var range = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<IMdcMinRangeParameter>());
                    _mdcDescriptorSectionVm.AddComponent(range);
                }

                if (DeviceModel.HasParameter<IMdcMaxRangeParameter>())
                {
                    var range = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<IMdcMaxRangeParameter>());
                    _mdcDescriptorSectionVm.AddComponent(range);
                }

                if (DeviceModel.HasParameter<IMdcUnitCodeParameter>())
                {
                    var unit = new DeviceGroupTextAndTextBlockParameterStateViewModel(
                        DeviceModel.GetParameter<IMdcUnitCodeParameter>(), false, DisplayMode.ValueItems);
                    _mdcDescriptorSectionVm.AddComponent(unit);
                }

                if (DeviceModel.HasParameter<IMdcScaleExponentParameter>())
                {
                    var scaleExp = new DeviceGroupTextAndTextBlockParameterNumericViewModel(
                        DeviceModel.GetParameter<IMdcScaleExponentParameter>());
                    _mdcDescriptorSectionVm.AddComponent(scaleExp);
                }
            }
            // Must run after both sections are built, because it reads the section fields set
            // above. Called earlier, it would find them null and assign nothing.
            AssignHelpIds();
        }

        private bool HasMdcDescriptor()
        {
            return DeviceModel.HasParameter<IMdcMinRangeParameter>()
                   || DeviceModel.HasParameter<IMdcMaxRangeParameter>()
                   || DeviceModel.HasParameter<IMdcUnitCodeParameter>()
                   || DeviceModel.HasParameter<IMdcScaleExponentParameter>();
        }

        private void AssignHelpIds()
        {
            if (_mdcHelpIdSet == null)
            {
                return;
            }
            // A section gets its id only when it was built and the id is non-empty. For example,
            // with the default set and a device that has both sections, only source selection gets
            // a help id.
            if (_sourceSelectionSectionVm != null && !_mdcHelpIdSet.MdcSource.IsNullOrEmpty())
            {
                _helpTipServiceAllocator.Assign(_sourceSelectionSectionVm, _mdcHelpIdSet.MdcSource!);
            }

            if (_mdcDescriptorSectionVm != null && !_mdcHelpIdSet.MdcDescriptor.IsNullOrEmpty())
            {
                _helpTipServiceAllocator.Assign(_mdcDescriptorSectionVm, _mdcHelpIdSet.MdcDescriptor!);
            }
        }
    }
}
