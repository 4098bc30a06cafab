/*
 * Offers the Ssc1DocViewModelBase view directly under the Monitoring tab for sensors that report
 * exactly one switch. Sensors with more than one switch get SscsMonitoringTabbedDocViewModel
 * instead. Both display names are fixed to DocTitles.Switch, the sort index is 4, and device
 * access is restricted while the view is attached to a group.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring.SubDocs {
    public sealed class SingleSscMonitoringDocViewModel : Ssc1DocViewModelBase, IDependOnItemAndModel,
                                                          IGroupAware<IHaveDeviceAccessRestriction> {
        public SingleSscMonitoringDocViewModel(IDeviceModelManager deviceModelManager,
                                               IChartAreaFactory chartFactory,
                                               IHelpTipServiceAllocator helpTipServiceAllocator,
                                               IChartConfigurationManager chartConfigManager)
            : base(deviceModelManager, chartFactory, helpTipServiceAllocator, chartConfigManager) {
            IsMonitoringDoc = true;
        }

        public override int SortingIndex {
            get { return 4; }
        }

        public override string ShortDisplayName {
            get { return DocTitles.Switch; }
        }

        public override string DisplayName {
            get { return DocTitles.Switch; }
        }

        /// <summary>
        /// Checks run in order: sensor type, then parent item, then switch count. The model is
        /// tested against the ISdlSensor interface, so any implementation qualifies.
        /// </summary>
        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) {
            var sensor = itemModel as ISdlSensor;

            if (sensor == null) {
                return false;
            }

            if (!(item is MonitoringTabbedDocViewModel)) {
                return false;
            }

            // If SDL_DID_NO_OF_SWITCHES is missing, the null-conditional yields null, and null
            // compared with 1 is false, so no tab appears; a count of 1 passes, while 0 or 2 fail.
            var value = sensor.GetVariable<IUIntegerSensorVariable>("SDL_DID_NO_OF_SWITCHES")?.Value;

            return value == 1;
        }

        /// <summary>
        /// Null is ignored; the restriction set here is cleared again in Detach.
        /// </summary>
        public void Attach(IHaveDeviceAccessRestriction instance) {
            if (instance != null) {
                instance.RestrictDeviceAccess(true);
            }
        }

        public void Detach(IHaveDeviceAccessRestriction instance) {
            if (instance != null) {
                instance.RestrictDeviceAccess(false);
            }
        }
    }
}
