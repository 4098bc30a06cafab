using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
    /// <summary>
    /// Represents a view model for the SSC2 document.
    /// </summary>
    public sealed class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc2ParametrizationDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }
    }
}
