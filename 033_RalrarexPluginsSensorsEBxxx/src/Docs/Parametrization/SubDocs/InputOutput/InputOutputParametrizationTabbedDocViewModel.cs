/*
 * Tab container titled InputOutput inside parametrization, sorted at index 2, that attaches only
 * beneath the parametrization tabbed doc and holds the per-output parametrization docs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Docs;
using DocTitles = Ralrarex.Visuals.SensorPlugin.Docs.DocTitles;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput
{
    public sealed class InputOutputParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>
    {
        public InputOutputParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.InputOutput;
        }

        public override int SortingIndex => 2;

        /// <summary>
        /// Any other parent item yields false, so this tab appears under parametrization only.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
