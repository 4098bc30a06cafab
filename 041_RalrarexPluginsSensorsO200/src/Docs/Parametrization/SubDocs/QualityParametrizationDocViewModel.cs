/*
 * Parametrization view of the quality document; it adds no behaviour and forwards the device model
 * manager, chart area factory and help tip service to the shared base.
 */
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs;

public sealed class QualityParametrizationDocViewModel : QualityDocViewModelBase
{
    /// <summary>
    /// The help tip service is the only extra dependency compared with the other parametrization
    /// documents shown here.
    /// </summary>
    public QualityParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
        IHelpTipService helpTipService)
        : base(deviceModelManager, chartAreaFactory, helpTipService)
    {
    }
}
