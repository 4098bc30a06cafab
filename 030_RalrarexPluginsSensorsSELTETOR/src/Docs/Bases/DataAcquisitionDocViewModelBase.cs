/*
 * Gives a process-value chart document the data acquisition title and sorting index 1; the charts,
 * graphs and event handling all come from the base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases
{
    public abstract class DataAcquisitionDocViewModelBase : ProcessValueChartDocViewModelBase
    {
        protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.DataAcquisition;
        }

        public override int SortingIndex => 1;
    }
}
