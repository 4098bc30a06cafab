using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OM60.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs.SwitchingSignalChannels
{
    /// <summary>
    /// Represents a view model for the SSC1 document tab in the parameterization section.
    /// </summary>
    public sealed class Ssc1ParametrizationDocViewModel : Ssc1DocViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ssc1ParametrizationDocViewModel"/> class.
        /// </summary>
        /// <param name="deviceModelManager">The device model manager.</param>
        public Ssc1ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
        {
        }
    }
}
