/*
 * Supplies the Diagnosis group for GCAxx devices, titled from GroupTitles and shown only with a
 * DiagnosisDocViewModel. It adds no components of its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.GCAxx.Docs;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups
{
    public class DiagnosisGroupViewModel: DeviceGroupBaseViewModel<GCAxxDeviceModelBase>
    {
        public DiagnosisGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.Diagnosis;

        /// <summary>
        /// The item argument is ignored, so the association depends only on the document type.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
            doc is DiagnosisDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
        }
    }
}
