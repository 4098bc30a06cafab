/*
 * Builds the data-acquisition parameter group for OM60 devices. It holds one "Trigger mode"
 * section with radio buttons bound to the sampling-mode parameter, plus a numeric sampling-time
 * entry tied to the single-shot state. The help-tip allocator is stored at construction and used
 * only later, during component initialization, because the tip is attached to the section rather
 * than to the group.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OM60.Groups.Parametrization
{
    public class DataAcquisitionGroupViewModel : DeviceGroupBaseViewModel<OM60DeviceModelBase>
    {
        /// <summary>
        /// Kept until InitializeDeviceGroupComponents runs, since the section that receives the
        /// help tip only exists from that point on.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public DataAcquisitionGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        /// <inheritdoc cref="IDeviceGroup.DisplayName" />
        public override string DisplayName => GroupTitles.DataAcquisition;

        /// <inheritdoc cref="IDeviceGroup.SortingIndex" />
        public override int SortingIndex => 0;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so only the document type decides whether the group
            // appears.
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var triggerModeSectionVm = AddSection(new DeviceGroupSectionViewModel("Trigger mode"));
            _helpTipServiceAllocator.Assign(triggerModeSectionVm, "OM60.DataAcquisitionTriggerMode");

            var radioButtonViewModel = new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<SamplingModeParameter>());
            // The SingleShot state is passed along with the sampling-time parameter, so the
            // numeric entry is linked to that radio option.
            radioButtonViewModel.AddNumericParameter(DeviceModel.GetParameter<SamplingTimeParameter>(), SamplingModeParameter.States.SingleShot);
            triggerModeSectionVm?.AddComponent(radioButtonViewModel);
        }
    }
}
