/*
 * Sealed parametrization doc for the second switching signal channel that adds no members of its
 * own. It passes the device model manager and chart area factory to Ssc2DocViewModelBase, which
 * supplies all of its content and behaviour.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Types;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs
{
    public sealed class Ssc2ParametrizationDocViewModel : Ssc2DocViewModelBase
    {
        /// <summary>
        /// Nothing runs here beyond the base constructor, so any change in behaviour belongs in
        /// Ssc2DocViewModelBase.
        /// </summary>
        public Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }
    }
}
