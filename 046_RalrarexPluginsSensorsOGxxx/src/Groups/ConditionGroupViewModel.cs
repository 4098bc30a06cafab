/*
 * Builds a display group for OGxxx devices that lists three parameters taken from DeviceModel: a
 * state indicator, a temperature value and the switch count of switching channel 1. The group is
 * offered for monitoring and parametrization documents and is placed on the alternative pane.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Plugins.Sensors.OGxxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.OGxxx.Groups
{
    public class ConditionGroupViewModel : DeviceGroupBaseViewModel<OGxxxDeviceModelBase>
    {
        public ConditionGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;
        /// <summary>
        /// Relative ordering value among groups; in this plugin the measurement group uses 0 and
        /// the operation-mode group uses 2.
        /// </summary>
        public override int SortingIndex => 4;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item argument is ignored, so whether the group applies depends only on the
            // document type, and any other document type leaves the group out.
            return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            AddComponent(new DeviceGroupTextAndParameterIndicatorViewModel(DeviceModel.GetParameter<DeviceStateParameter>()));
            // The second argument, true, is passed to both numeric displays here, whereas the
            // potentiometer switch-point display in the SSC1 group passes false.
            AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<DeviceTemperatureLongParameter>(), true));
            AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<Ssc1SwitchCountParameter>(), true));
        }
    }
}
