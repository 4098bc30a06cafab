/*
 * Supplies the measurement group shown on the alternative pane for GIMxxx device documents. Its
 * only content is a MeasurementValueViewModel built from the base class's device model.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<GIMxxxDeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Matches any document deriving from the generic GIMxxx device document base, so the
            // group appears on every such document rather than on one kind.
            return doc is DeviceDocBaseViewModel<GIMxxxDeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // DeviceModel comes from the base class, and the new view model subscribes to that
            // model's signals inside its own constructor.
            AddComponent(new MeasurementValueViewModel(DeviceModel));
        }
    }
}
