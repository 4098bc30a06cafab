/*
 * Defines the top-level monitoring document for O200 devices. It is a tabbed device document
 * titled from DocTitles.Monitoring and attaches only to DevicePage items. Its sorting index of 0
 * places it before the parametrization document, which uses 1.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring
{
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<O200DeviceModelBase>
    {
        #region Construction
        /// <summary>
        /// The constructor only sets the title; everything else comes from the tabbed base.
        /// </summary>
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }
        #endregion

        #region Overrides

        //------------------------------------------------------------------------------
        public override int SortingIndex => 0;
        //------------------------------------------------------------------------------

        //------------------------------------------------------------------------------
        public override bool IsAssociatedWithItem(IAssociableItem item) => item is Pages.DevicePage;
        #endregion
    }
}
