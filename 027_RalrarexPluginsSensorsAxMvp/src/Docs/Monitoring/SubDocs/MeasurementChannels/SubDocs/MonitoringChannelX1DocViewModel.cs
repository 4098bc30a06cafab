/*
 * Shows the chart for measurement channel X1. It supplies the X1 measurement signal and, on
 * RTD-based models, the X1 analog mode and calculated temperature parameters, then lets the base
 * build the chart from them.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.AxMvp;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels.SubDocs;

public sealed class MonitoringChannelX1DocViewModel : MonitoringDocViewModelBase
{
    #region Constructors

    public MonitoringChannelX1DocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Channel1;
        SubTitle = DocTitles.Channel1Sub;
    }

    #endregion

    #region Properties & Indexers

    /// <summary>
    /// Places channel X1 before X2 (3) and X3 (4).
    /// </summary>
    public override int SortingIndex => 2;

    #endregion

    #region Methods

    protected override void InitializeDeviceDocComponents()
    {
        // Assigned before the base call, which reads this signal's unit and range to build the
        // chart.
        MeasurementNumericSignal = DeviceModel.GetSignal<IMeasurementValueX1Signal>();
        // Other models leave both parameters null, so the base skips all temperature handling.
        if (IsTemperatureMeasurementAvailable())
        {
            AnalogModeParameter = (IAnalogModeParameter)DeviceModel.GetParameter<IAnalogModeX1Parameter>();
            CalculatedTemperatureParameter = DeviceModel.GetParameter<CalculatedTemperatureX1Parameter>();
        }

        base.InitializeDeviceDocComponents();
    }

    #endregion
}
