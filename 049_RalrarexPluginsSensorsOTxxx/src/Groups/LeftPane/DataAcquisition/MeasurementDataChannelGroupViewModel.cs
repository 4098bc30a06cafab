using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using Ralrarex.Visuals.UserControls.ViewModels;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.DataAcquisition
{
    /// <summary>
    /// Left-pane group for the measurement data channel. It shows the source choice and the channel
    /// descriptor (range, unit, scale exponent). It sorts first among groups on the data
    /// acquisition doc.
    /// </summary>
    public class MeasurementDataChannelGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        ///     The object used to create a help tip for controls.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        /// <summary>
        ///     Initializes a new instance of the <see cref="MeasurementDataChannelGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">The object used to manage device models.</param>
        /// <param name="helpTipServiceAllocator">The object used to allocate help tip services.</param>
        public MeasurementDataChannelGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        /// <summary>
        ///     The name of the constrained group used for UI presentation.
        /// </summary>
        public override string DisplayName => GroupTitles.MeasurementDataChannel;

        /// <summary>
        ///     The Z-index for group sorting (appearance) within <see cref="IDocViewModel" />
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        ///     Determines if this <see cref="IGroupViewModel" /> should be attached to the <see cref="doc" />.
        /// </summary>
        /// <param name="item">A selected item viewmodel.</param>
        /// <param name="doc">A current active doc.</param>
        /// <returns>Is a doc associated with the group.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        /// <summary>
        ///     Initializes the group components.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Unlike the output groups, these sections are unconditional. GetParameter is called
            // without an IsParameterAttached check, so the device model must provide all five
            // parameters.
            var sourceSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            // The help tip is attached to the whole section, not to the radio buttons.
            _helpTipServiceAllocator.Assign(sourceSection, HelpIds.SourceSelection);
            var sourceRadioButtonsVm = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<MdcSourceParameter>());
            sourceSection.AddComponent(sourceRadioButtonsVm);

            // The descriptor parameters are requested through interfaces, so any concrete
            // parameter that implements them is accepted.
            var descriptorSection = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));
            var mdcDescriptorMinRangeVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcMinRangeParameter>());
            var mdcDescriptorMaxRangeVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcMaxRangeParameter>());
            // The unit entry alone passes extra flags (false, true). The other descriptor entries
            // use the constructor defaults.
            var mdcDescriptorUnitVm = new DeviceGroupTextAndTextBlockParameterViewModel(
                DeviceModel.GetParameter<IMdcUnitCodeParameter>(), false, true);
            var mdcDescriptorScaleExponentVm =
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcScaleExponentParameter>());
            descriptorSection.AddComponent(mdcDescriptorMinRangeVm);
            descriptorSection.AddComponent(mdcDescriptorMaxRangeVm);
            descriptorSection.AddComponent(mdcDescriptorUnitVm);
            descriptorSection.AddComponent(mdcDescriptorScaleExponentVm);
        }
    }
}
