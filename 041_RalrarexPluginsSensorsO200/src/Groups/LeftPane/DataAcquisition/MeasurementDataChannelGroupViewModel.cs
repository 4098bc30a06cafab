/*
 * Builds the measurement data channel group offered with data acquisition documents for O200
 * device models. InitializeDeviceGroupComponents fills it with two sections. The first is a
 * radio-button choice bound to the MDC source parameter. The second holds text entries for the MDC
 * descriptor's min range, max range, unit code and scale exponent. The help-tip allocator passed
 * at construction attaches a help tip to the source section only; the base class receives just the
 * device model manager.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.HelpTip.Service;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MinMax;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.DataAcquisition
{
    public class MeasurementDataChannelGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Kept only for the help-tip assignment in InitializeDeviceGroupComponents.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public MeasurementDataChannelGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        [Localizable(false)]
        public override string DisplayName => GroupTitles.MeasurementDataChannel;

        /// <summary>
        /// 0 here, against 2 in the temperature settings group, which attaches to the same document
        /// type.
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        /// Only the document type is checked and the item is ignored, so this group is offered for
        /// every item shown in a data acquisition document.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var sourceSelectionSection = AddSection(new DeviceGroupSectionViewModel("Source selection"));
            // The help tip is assigned to the section itself rather than to the radio buttons
            // inside it.
            _helpTipServiceAllocator.Assign(sourceSelectionSection, "O200.MdcSource");

            // GetParameter is called without an IsParameterAttached check, unlike the guarded
            // sections of the digital output group.
            var dataChannel = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<MdcSourceParameter>());
            sourceSelectionSection.AddComponent(dataChannel);

            var mdcDescriptorSection = AddSection(new DeviceGroupSectionViewModel("MDC descriptor"));

            // All four descriptor entries pass false as the second argument; only the unit code
            // passes an extra third argument, true.
            var parameterMdcMinRange = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcMinRangeParameter>(), false);
            var parameterMdcMaxRange = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcMaxRangeParameter>(), false);
            var parameterMdcUnitCode = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcUnitCodeParameter>(), false, true);
            var parameterMdcScaleExponent = new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IMdcScaleExponentParameter>(), false);

            mdcDescriptorSection.AddComponent(parameterMdcMinRange);
            mdcDescriptorSection.AddComponent(parameterMdcMaxRange);
            mdcDescriptorSection.AddComponent(parameterMdcUnitCode);
            mdcDescriptorSection.AddComponent(parameterMdcScaleExponent);
        }
    }
}
