using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane.FlexMeasurementValue
{
    /// <summary>
    ///     FlexMeasurementGroupViewModel.
    /// </summary>
    public class FlexMeasurementGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FlexMeasurementGroupViewModel" /> class.
        /// </summary>
        /// <param name="deviceModelManager">DeviceModelManager.</param>
        public FlexMeasurementGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        /// <summary>
        ///     Gets displayName.
        /// </summary>
        public override string DisplayName => GroupTitles.Measurement;

        /// <summary>
        ///     Gets a value indicating whether this instance is on alternative pane.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        /// <summary>
        ///     Gets sorting index.
        /// </summary>
        public override int SortingIndex => 0;

        /// <summary>
        ///     IsGroupAssociatedWith.
        /// </summary>
        /// <param name="item">IItemModelContainer.</param>
        /// <param name="doc">IDocViewModel.</param>
        /// <returns>bool.</returns>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // This is the opposite of the MDC group's test, so a device is handled either by this
            // group or by the MDC group, never by both.
            return item.ItemModel is IFlexSensor && doc is DeviceDocBaseViewModel<PP20xDeviceModelBase>;
        }

        /// <summary>
        ///     InitializeDeviceGroupComponents.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // This simpler group has a single component: the live value alone, with no offset or
            // temperature settings.
            AddComponent(new MeasurementValueViewModel(DeviceModel!));
        }
    }
}
