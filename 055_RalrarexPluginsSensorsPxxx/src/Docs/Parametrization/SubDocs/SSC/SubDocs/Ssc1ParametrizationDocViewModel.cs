/*
 * Defines the parametrization sub-document for SSC1. It adds nothing to Ssc1DocViewModelBase
 * beyond passing its three services to the base constructor and deciding which item it belongs to.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC.SubDocs
{
    public class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase
    {
        public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The check is a plain type test, so it is true for a
            // SscParametrizationTabbedDocViewModel or any derived type, and false for null or any
            // other item.
            return item is SscParametrizationTabbedDocViewModel;
        }
    }
}
