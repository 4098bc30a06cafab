/*
 * Wraps a single MeasurementValueViewModel in a group for monitoring and parametrization
 * documents, shown on the alternative pane. Its sorting index of 0 is the lowest of the indexes
 * set by this plugin's groups.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OGxxx.Docs;
using Ralrarex.Plugins.Sensors.OGxxx.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.OGxxx.Groups.RightPane
{
    public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<OGxxxDeviceModelBase>
    {
        public MeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Measurement;
        public override int SortingIndex => 0;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The whole device model is passed rather than one parameter, because the value view
            // model looks up and subscribes to the measurement signal itself.
            AddComponent(new MeasurementValueViewModel(DeviceModel));
        }
    }
}
