/*
 * Builds the left-pane group where the user picks the measurement mode: one titled section with
 * radio buttons bound to the device model's MeasurementModeParameter, plus a help tip attached
 * under a fixed key. The section is built in InitializeDeviceGroupComponents, which reads
 * DeviceModel from the base class.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.LeftPane.DataAcquisition
{
    public class MeasurementModeGroupViewModel : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public MeasurementModeGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.MeasurementMode;

        public override int SortingIndex => 2;

        /// <summary>
        /// Ties the group to every data-acquisition document, whatever the item; the item argument
        /// is not consulted.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The help tip is assigned to the section before its radio buttons are added; the key
            // string is used as it stands.
            var operationModesSection = AddSection(new DeviceGroupSectionViewModel("Operation modes"));
            _helpTipServiceAllocator.Assign(operationModesSection, "Selrivan.MeasurementMode");
            operationModesSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<MeasurementModeParameter>()));
        }
    }
}
