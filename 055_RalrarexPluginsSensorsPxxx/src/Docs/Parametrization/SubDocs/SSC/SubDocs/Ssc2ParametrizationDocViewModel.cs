/*
 * Defines the parametrization sub-document for SSC2, mirroring the SSC1 one but built on
 * Ssc2DocViewModelBase. The constructor only forwards the device model manager, chart area factory
 * and help tip allocator to the base class.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Parametrization.SubDocs.SSC.SubDocs
{
    public class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase
    {
        public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // This matches the same tabbed parent as SSC1, so both SSC sub-documents report an
            // association with one SscParametrizationTabbedDocViewModel. A null item yields false.
            return item is SscParametrizationTabbedDocViewModel;
        }
    }
}
