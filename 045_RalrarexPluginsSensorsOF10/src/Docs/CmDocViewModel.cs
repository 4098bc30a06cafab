/*
 * Condition-monitoring document for the OF10 device model: it is tied to device pages, carries
 * sorting index 3 and builds a single component, a detailed-status view over the device model's
 * detailed-state parameter. Its IsMonitoringDoc flag starts false and is held in a plain field.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Plugins.Sensors.OF10.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;

namespace Ralrarex.Plugins.Sensors.OF10.Docs
{
    public class CmDocViewModel : DeviceDocBaseViewModel<OF10DeviceModelBase>
    {
        /// <summary>
        /// Backing field for IsMonitoringDoc; the setter only stores the value and raises no change
        /// notification.
        /// </summary>
        protected bool _isMonitoringDoc;

        public CmDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.ConditionMonitoring;

            IsMonitoringDoc = false;
        }

        public bool IsMonitoringDoc
        {
            get => _isMonitoringDoc;
            set
            {
                _isMonitoringDoc = value;
            }
        }

        public override int SortingIndex => 3;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Matches DevicePage and any subclass of it; every other item, null included, gives
            // false.
            return item is DevicePage;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {
            // The detailed-state parameter is fetched with no HasParameter check before it is
            // wrapped.
            var detailedStatusParameter = DeviceModel.GetParameter<IDetailedDeviceStateParameter>();
            AddDeviceDocComponent(new DetailedDeviceStatusViewModel(detailedStatusParameter));
        }
    }
}
