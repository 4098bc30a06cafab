/*
 * Abstract base for simulation chart documents that passes its dependencies to the chart document
 * base, gives a fixed sorting index, and turns on the analog output chart.
 */
namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Bases
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Visuals.ChartArea;

    public abstract class SimulationDocViewModelBase : ChartDocViewModelBase
    {
        protected SimulationDocViewModelBase(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager, chartAreaFactory)
        {
        }

        /// <summary>
        /// Subclasses inherit 21 unless they override it.
        /// </summary>
        public override int SortingIndex => 21;

        protected override bool AnalogOutputChartEnabled => true;
    }
}
