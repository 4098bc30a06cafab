/*
 * Top-level parametrization document for O200 devices. It is a tabbed document titled from
 * DocTitles.Parametrization and attached to DevicePage items, and its index of 1 sorts it after
 * monitoring.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization
{
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<O200DeviceModelBase>
    {
        #region Construction

        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        #endregion

        #region Overrides

        public override int SortingIndex => 1;

        /// <summary>
        /// Several sub-documents test for this type to place themselves under it as tabs.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item) => item is Pages.DevicePage;

        #endregion
    }
}
