/*
 * Defines the "SRDO" tab document, which appears only as a sub-tab inside the safety configuration
 * tabbed document.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
namespace Ralrarex.Plugins.Sensors.EAMxxx.Docs.SafetyConfiguration.SubDocs.Switch
{
    public sealed class SwitchSafetyTabbedDocViewModel : Visuals.SensorPlugin.Docs.TabbedDeviceDocViewModelBase<IEAMxxxDeviceModelBase>
    {
        #region constructors

        public SwitchSafetyTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            base.DisplayName = "SRDO";
        }

        #endregion

        #region methods

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Being associated only with the parent safety document is what nests this tab under
            // it.
            return item is SafetyConfigurationTabbedDocViewModel;
        }

        #endregion
    }
}
