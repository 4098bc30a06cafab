/*
 * Base for the local user interface document. It sets the title and the sort position, and links
 * the document to the monitoring or the parametrization tabbed view depending on IsMonitoringDoc.
 * It creates no device components of its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O40.Docs.Parametrization;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O40.Docs.Bases
{
    public abstract class LocalUserInterfaceDocViewModelBase : DeviceDocBaseViewModel<O40DeviceModelBase>
    {
        /// <summary>
        /// Set by derived types; when left false, the document links to the parametrization view.
        /// </summary>
        protected bool IsMonitoringDoc;


        #region Constructors
        protected LocalUserInterfaceDocViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }
        #endregion


        public override string DisplayName => DocTitles.LocalUserInterface;
        public override int SortingIndex => 4;


        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
                return item is ParametrizationTabbedDocViewModel;
            else
                return item is Monitoring.MonitoringTabbedDocViewModel;
        }


        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
