/*
 * Defines the measurement group, which is sorted first (index 0) on the alternative pane. It
 * applies to any document that is a device document over O40DeviceModelBase, and when its device
 * components are set up it holds one measurement-value view model built from the current device
 * model.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.O40.Groups.RightPane.MeasurementValue;

namespace Ralrarex.Plugins.Sensors.O40.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<O40DeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is ignored, so the group matches every document of this type.
            return doc is DeviceDocBaseViewModel<O40DeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // DeviceModel is read here, so it must be set before the base class runs this
            // initializer.
            AddComponent<MeasurementValueViewModel>(new MeasurementValueViewModel(DeviceModel));
        }
    }
}
