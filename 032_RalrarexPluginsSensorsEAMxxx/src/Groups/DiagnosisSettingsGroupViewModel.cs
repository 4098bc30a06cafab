/*
 * Adds a settings group to the diagnosis view of EAMxxx sensors. The group holds a single labelled
 * toggle switch bound to the feature control parameter. It is offered only when the document is a
 * diagnosis document and the item's IO-Link sensor maps to a device model that has that parameter.
 */
namespace Ralrarex.Plugins.Sensors.EAMxxx.Groups
{
    using System;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.Devices.IoLink;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Plugins.Sensors.EAMxxx.Docs;

    public class DiagnosisSettingsGroupViewModel : DeviceGroupBaseViewModel<IEAMxxxDeviceModelBase>
    {
        /// <summary>
        /// Kept to resolve device models in IsGroupAssociatedWith, and also passed to the base.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        public DiagnosisSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            _deviceModelManager = deviceModelManager;
        }

        public override String DisplayName
        {
            get { return GroupTitles.Settings; }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Any other document type rejects the group before the sensor lookup runs.
            if (!(doc is DiagnosisDocViewModel)) return false;

            if (item.ItemModel is IIoLinkSensor sensor)
            {
                // The as cast yields null for models outside the EAMxxx family, which ends in
                // false.
                var deviceModel = _deviceModelManager.GetDeviceModelFor(sensor) as IEAMxxxDeviceModelBase;
                if (deviceModel != null)
                {
                    return deviceModel.HasParameter<FeatureControlParameter>();
                }
            }

            return false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The toggle is bound to the same FeatureControlParameter whose presence the
            // association check requires.
            var bitField = new DeviceGroupTextAndToggleSwitchViewModel("Restart on bus off",
                                DeviceModel.GetParameter<FeatureControlParameter>(), 3);

            AddComponent(bitField);
        }
    }
}
