/*
 * Shows a single measurement-value component for the device at sorting index 0 on the alternative
 * pane. Association depends only on the document type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EAMxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<IEAMxxxDeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is never examined, so no sensor or device-model check happens here.
            return doc is DeviceDocBaseViewModel<IEAMxxxDeviceModelBase> || doc is SafetyDiagnosisDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Receives the whole DeviceModel instead of a single parameter, unlike the other
            // right-pane groups.
            AddComponent(new MeasurementValueViewModel(DeviceModel));
        }
    }
}
