/*
 * Base for the local user interface document: a fixed title, sort position 2 (after data
 * acquisition at 0 and SSC at 1), and the same monitoring/parametrization association rule as the
 * other documents; it creates no device components.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<OF10DeviceModelBase>
    {
        protected bool IsMonitoringDoc;

        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        { }

        public override string DisplayName
        {
            get { return DocTitles.LocalUserInterface; }
        }

        public override int SortingIndex
        {
            get { return 2; }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Left empty, so this document registers no charts or other components.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
