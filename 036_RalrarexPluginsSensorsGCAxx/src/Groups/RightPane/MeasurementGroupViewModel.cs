/*
 * Provides the Measurement group, placed on the alternative pane with sorting index 0. It is
 * associated with any DeviceDocBaseViewModel typed to GCAxxDeviceModelBase, and on initialization
 * it adds a single MeasurementValueViewModel built from the group's device model.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.GCAxx.Docs;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<GCAxxDeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;
        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Unlike the diagnosis and filter groups, this one matches the shared visuals
        /// device-document base rather than a GCAxx Docs type.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is DeviceDocBaseViewModel<GCAxxDeviceModelBase>;

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new MeasurementValueViewModel(DeviceModel));
        }
    }
}
