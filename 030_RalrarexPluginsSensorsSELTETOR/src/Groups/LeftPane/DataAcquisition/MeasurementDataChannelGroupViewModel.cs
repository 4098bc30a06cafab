/*
 * Builds a device settings group shown only beside data-acquisition documents, with two titled
 * sections: Mdc source selection and the Mdc descriptor. Each section gets a help tip id, and each
 * control is built around a parameter looked up by type on the device model, so the controls read
 * and edit those shared parameter objects. All building happens in
 * InitializeDeviceGroupComponents, which uses the help tip allocator passed to the constructor.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
//IO2DROP using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Mdc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Plugins.Sensors.SELTETOR.Help;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.DataAcquisition
{
    /// <summary>
    /// The generic argument types the inherited DeviceModel as SELTETORDeviceModelBase, which
    /// provides the parameter lookups below.
    /// </summary>
    public class MeasurementDataChannelGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase>
    {
        /// <summary>
        /// Kept from construction so InitializeDeviceGroupComponents can attach help ids to each
        /// section it creates.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public MeasurementDataChannelGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.MeasurementDataChannel;

        public override int SortingIndex => 0;

        /// <summary>
        /// Only the document's type decides association; the item argument is not consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is DataAcquisitionDocViewModelBase;

        protected override void InitializeDeviceGroupComponents()
        {
            // Reads the inherited DeviceModel once and reuses it for every parameter lookup below.
            var deviceModel = DeviceModel;

            DeviceGroupSectionViewModel mdcSourceSectionViewModel = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            _helpTipServiceAllocator.Assign(mdcSourceSectionViewModel, HelpIds.MdcSource);

            // Parameters are fetched by type, so the radio buttons edit the device model's own
            // source parameter instance.
            var mdcSourceRadioButtonsParameter = deviceModel.GetParameter<MdcSourceParameter>();
            var mdcSourceRadioButtonsViewModel = new DeviceGroupRadioButtonsViewModel(mdcSourceRadioButtonsParameter);
            mdcSourceSectionViewModel.AddComponent(mdcSourceRadioButtonsViewModel);

            DeviceGroupSectionViewModel mdcDescriptorSectionViewModel = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));
            _helpTipServiceAllocator.Assign(mdcDescriptorSectionViewModel, HelpIds.MdcDescriptor);

            var mdcMinRangeParameter = deviceModel.GetParameter<MdcMinRangeParameter>();
            // All four descriptor rows pass withRangeInformation: false, so none of them shows
            // range details.
            var mdcMinRangeParameterViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(mdcMinRangeParameter, withRangeInformation: false);

            var mdcMaxRangeParameter = deviceModel.GetParameter<MdcMaxRangeParameter>();
            var mdcMaxRangeParameterViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(mdcMaxRangeParameter, withRangeInformation: false);

            var mdcUnitCodeParameter = deviceModel.GetParameter<MdcUnitCodeParameter>();
            // Only the unit code row sets useConverterInTextBlock, so its text block goes through
            // a converter while the other rows do not.
            var mdcUnitCodeParameterViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(mdcUnitCodeParameter, withRangeInformation: false, useConverterInTextBlock: true);

            var mdcScaleExponentParameter = deviceModel.GetParameter<MdcScaleExponentParameter>();
            var mdcScaleExponentParameterViewModel = new DeviceGroupTextAndTextBlockParameterViewModel(mdcScaleExponentParameter, withRangeInformation: false);

            // The four rows are added in this order (min, max, unit code, scale exponent), and
            // only after all of them are built.
            mdcDescriptorSectionViewModel.AddComponent(mdcMinRangeParameterViewModel);
            mdcDescriptorSectionViewModel.AddComponent(mdcMaxRangeParameterViewModel);
            mdcDescriptorSectionViewModel.AddComponent(mdcUnitCodeParameterViewModel);
            mdcDescriptorSectionViewModel.AddComponent(mdcScaleExponentParameterViewModel);
        }
    }
}
