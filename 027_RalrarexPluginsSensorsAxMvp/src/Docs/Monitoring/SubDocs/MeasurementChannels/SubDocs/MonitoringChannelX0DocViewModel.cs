/*
 * Monitoring document for measurement channel X0, built on MonitoringDocViewModelBase with a chart
 * area factory. During initialization it binds the X0 measurement signal. When the base reports
 * that temperature measurement is available, it also binds the X0 analog mode and calculated
 * temperature parameters, then hands over to the base to build the components.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels.SubDocs
{
    public sealed class MonitoringChannelX0DocViewModel : MonitoringDocViewModelBase
    {
        public MonitoringChannelX0DocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
            DisplayName = DocTitles.Channel0;
            SubTitle = DocTitles.Channel0Sub;
        }

        public override int SortingIndex { get; } = 1;

        protected override void InitializeDeviceDocComponents()
        {
            MeasurementNumericSignal = DeviceModel.GetSignal<IMeasurementValueX0Signal>();

            if (IsTemperatureMeasurementAvailable())
            {
                AnalogModeParameter = DeviceModel.GetParameter<IAnalogModeX0Parameter>();
                CalculatedTemperatureParameter = DeviceModel.GetParameter<CalculatedTemperatureX0Parameter>();
            }

            // This runs after the assignments above, so the base method starts with the
            // channel-specific signal and parameters already set.
            base.InitializeDeviceDocComponents();
        }
    }
}
