/*
 * Save-and-restore sub-document of the parametrization tab, with sorting index 4 and a fixed false
 * monitoring flag. It is associated with the parametrization tab container rather than with a
 * device page, and it builds no components of its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.OF10.Parameter;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<OF10DeviceModelBase>
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        public override int SortingIndex
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Read-only and always false, unlike the settable flag on the condition-monitoring doc.
        /// </summary>
        public bool IsMonitoringDoc => false;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Associating with the tab container rather than a page places this doc under the
            // parametrization tab.
            return item is ParametrizationTabbedDocViewModel;
        }

        /// <inheritdoc />
        protected override void InitializeDeviceDocComponents()
        {

        }
    }
}
