/*
 * Parametrization view of switch 2, shown only on the SSC parametrization tabbed document.
 */
using System.Windows;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs
{
    public class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase
    {
        public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <summary>
        /// Decides by item type alone and leaves DisplayName unchanged.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is SscsParametrizationTabbedDocViewModel;
        }
    }
}
