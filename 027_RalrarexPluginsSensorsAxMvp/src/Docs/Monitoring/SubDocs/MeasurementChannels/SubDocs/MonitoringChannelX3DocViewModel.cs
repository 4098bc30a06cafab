/*
 * Sets up channel X3 in the same way, using the X3 measurement signal and, on RTD-based models,
 * the X3 analog mode and calculated temperature parameters. Like X2, it implements
 * IGroupAware<IHaveDeviceAccessRestriction>.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Bases;
using Ralrarex.Plugins.Sensors.AxMvp.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.AxMvp;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels.SubDocs;

public sealed class MonitoringChannelX3DocViewModel : MonitoringDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    #region Constructors

    public MonitoringChannelX3DocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Channel3;
        SubTitle = DocTitles.Channel3Sub;
    }

    #endregion

    #region Properties & Indexers

    /// <summary>
    /// Places channel X3 last, after X1 (2) and X2 (3).
    /// </summary>
    public override int SortingIndex => 4;

    #endregion

    #region Methods

    protected override void InitializeDeviceDocComponents()
    {
        // Has to be assigned before the base initialization, since the chart's unit, title and Y
        // range come from this signal.
        MeasurementNumericSignal = DeviceModel.GetSignal<IMeasurementValueX3Signal>();
        if (IsTemperatureMeasurementAvailable())
        {
            // The cast throws when the parameter lacks IAnalogModeParameter. Non-RTD models keep
            // both parameters null, so limiter and inactive handling never run.
            AnalogModeParameter = (IAnalogModeParameter)DeviceModel.GetParameter<IAnalogModeX3Parameter>();
            CalculatedTemperatureParameter = DeviceModel.GetParameter<CalculatedTemperatureX3Parameter>();
        }

        base.InitializeDeviceDocComponents();
    }

    #endregion
}
