/*
 * Builds the condition-data group for conductivity device documents, shown on the alternative
 * pane. InitializeDeviceGroupComponents always adds a text row for the device state. It adds rows
 * for device temperature, process temperature and power-up operation time only when the device
 * model carries the ConditionMonitoringAddition. Each row is a text-and-text-block component bound
 * to a parameter that is looked up by interface type on the device model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Common.SensorPlugin.TitleTemplates;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;

    public class ConditionDataGroupViewModel : ConductivityGroupViewModelBase
    {
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;

        public override int SortingIndex => 30;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// The decision rests on the document type alone and ignores the item argument. Any
        /// document whose view model is a DeviceDocBaseViewModel over ConductivityDeviceModelBase,
        /// including derived types, gets this group.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DeviceDocBaseViewModel<ConductivityDeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            this.AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                this.DeviceModel.GetParameter<IDeviceStateParameter>(), true));

            // Without the condition-monitoring addition the method returns after the device state
            // row, so such a device shows a single entry in this group.
            if (!this.DeviceModel.HasAddition<ConditionMonitoringAddition>())
            {
                return;
            }

            // The three rows are added in this order, after the device state row, and each is
            // passed true, like the first row.
            this.AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                this.DeviceModel.GetParameter<IDeviceTemperatureParameter>(), true));
            this.AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                this.DeviceModel.GetParameter<IProcessTemperatureParameter>(), true));
            this.AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(
                this.DeviceModel.GetParameter<IOperationTimePowerUpParameter>(), true));
        }
    }
}
