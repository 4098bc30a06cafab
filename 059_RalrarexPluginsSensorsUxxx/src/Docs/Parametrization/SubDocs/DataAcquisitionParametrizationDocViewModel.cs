/*
 * Sealed data acquisition parametrization doc that adds no members of its own. It only forwards
 * the device model manager and chart area factory to DataAcquisitionDocViewModelBase, which holds
 * the behaviour. Groups that check for that base type, such as filter and temperature settings,
 * therefore attach to it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs
{
    public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
    {
        /// <summary>
        /// The empty body means that construction and initialization come entirely from the base
        /// class.
        /// </summary>
        public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }
    }
}
