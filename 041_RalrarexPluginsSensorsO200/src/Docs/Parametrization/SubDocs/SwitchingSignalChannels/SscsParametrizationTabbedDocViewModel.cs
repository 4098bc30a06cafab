/*
 * Switching signal channels tab under the parametrization document. It is titled from DocTitles,
 * sorted with index 1, and attached whenever its parent is the parametrization document, whatever
 * the device model provides.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
    public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<O200DeviceModelBase>
    {
        #region Construction

        public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        #endregion

        #region Overrides

        public override int SortingIndex => 1;

        /// <summary>
        /// No capability check is made, unlike the input/output tab.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;

        #endregion
    }
}
