/*
 * Declares the switching signal channels tab. It is itself a tabbed container, so it nests inside
 * the parametrization tabbed document while further sub-documents can attach beneath it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
    public class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<UxxxDeviceModelBase>
    {
        public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }
        
        /// <summary>
        /// Index 1 here and 4 on the save-and-restore sub-document set their order relative to each
        /// other among the parametrization tabs.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is ParametrizationTabbedDocViewModel;
        }
    }
}
