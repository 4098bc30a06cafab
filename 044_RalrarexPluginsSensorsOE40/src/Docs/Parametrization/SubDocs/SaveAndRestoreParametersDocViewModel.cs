/*
 * Defines the save-and-restore parameters document nested under the Parametrization tab. Its
 * monitoring flag is fixed at false, and its component initialization adds nothing.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs
{
    public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<OE40DeviceModelBase>, IHaveMonitoringOrParametrizationDocFlag
    {
        public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SaveAndRestoreParameters;
        }

        /// <summary>
        /// Four places this document after the Switching Signal Channels parametrization tab, which
        /// uses 2.
        /// </summary>
        public override int SortingIndex => 4;

        /// <summary>
        /// This flag is read-only, unlike the settable one in the condition-monitoring document.
        /// </summary>
        public bool IsMonitoringDoc => false;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// The override is left empty, so the base class gets no components from this document.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
        }
    }
}
