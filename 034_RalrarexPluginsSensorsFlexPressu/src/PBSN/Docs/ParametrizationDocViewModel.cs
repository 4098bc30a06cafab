/*
 * Defines the parametrization document for the device page, which sorts after the monitoring doc
 * and, unlike it, leaves device access unrestricted.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Docs
{
    public class ParametrizationDocViewModel : DocViewModelBase
    {
        public ParametrizationDocViewModel(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
            ) : base(deviceModelManager, chartAreaFactory)
        {
        }

        public override string DisplayName => DocTitles.Parametrization;

        public override int SortingIndex => 1;
        
        /// <summary>
        /// A null item or any item that is not a DevicePage gives false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item) => 
            item is Pages.DevicePage;
    }
}
