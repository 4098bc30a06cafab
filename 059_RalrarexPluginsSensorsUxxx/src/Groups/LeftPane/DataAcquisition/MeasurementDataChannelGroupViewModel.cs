/*
 * Builds the measurement data channel group for any document derived from
 * DataAcquisitionDocViewModelBase, placed with sorting index 0. A "Source selection" section shows
 * the channel source as radio buttons and gets a help tip assigned through the help-tip allocator.
 * A second section, "MDC descriptor", shows the minimum range, maximum range, unit code and scale
 * exponent as text blocks read from the device model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.DataAcquisition
{
    public class MeasurementDataChannelGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Used only to attach the "Uxxx.MdcSource" help tip to the source selection section.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public MeasurementDataChannelGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.MeasurementDataChannel;

        public override int SortingIndex => 0;

        /// <summary>
        /// Unlike the condition-monitoring groups, this matches every
        /// DataAcquisitionDocViewModelBase subclass, not a single document type.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is DataAcquisitionDocViewModelBase;

        protected override void InitializeDeviceGroupComponents()
        {
            var deviceModel = DeviceModel;

            var groupSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            // The help tip is assigned to the whole section rather than to the radio buttons
            // inside it.
            _helpTipServiceAllocator.Assign(groupSection, "Uxxx.MdcSource");
            // Changing the radio button selection edits MdcSourceParameter on the device model
            // directly.
            groupSection.AddComponent(new DeviceGroupRadioButtonsViewModel(deviceModel.GetParameter<MdcSourceParameter>()));

            // The four descriptor values are added in order: min range, max range, unit code,
            // scale exponent.
            var groupSection2 = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));
            var mdcMinRange = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcMinRangeParameter>());
            var mdcMaxRange = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcMaxRangeParameter>());
            // Unlike its neighbours, the unit code passes false and true for the two optional
            // arguments; other groups name the first one withHelpTip.
            var mdcUnitCode = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcUnitCodeParameter>(), false, true);
            var mdcScaleExponent = new DeviceGroupTextAndTextBlockParameterViewModel(deviceModel.GetParameter<MdcScaleExponentParameter>());

            groupSection2.AddComponent(mdcMinRange);
            groupSection2.AddComponent(mdcMaxRange);
            groupSection2.AddComponent(mdcUnitCode);
            groupSection2.AddComponent(mdcScaleExponent);
        }
    }
}
