/*
 * Sets up channel X2 the same way as X1, using the X2 measurement signal and, on RTD-based models,
 * the X2 analog mode and calculated temperature parameters. Unlike X1, it also implements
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

public sealed class MonitoringChannelX2DocViewModel : MonitoringDocViewModelBase, IGroupAware<IHaveDeviceAccessRestriction>
{
    #region Constructors

    public MonitoringChannelX2DocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
        DisplayName = DocTitles.Channel2;
        SubTitle = DocTitles.Channel2Sub;
    }

    #endregion

    #region Properties & Indexers

    /// <summary>
    /// Places channel X2 between X1 (2) and X3 (4).
    /// </summary>
    public override int SortingIndex => 3;

    #endregion

    #region Methods

    protected override void InitializeDeviceDocComponents()
    {
        // Must be set before base.InitializeDeviceDocComponents, which reads this signal's unit
        // and range.
        MeasurementNumericSignal = DeviceModel.GetSignal<IMeasurementValueX2Signal>();
        if (IsTemperatureMeasurementAvailable())
        {
            // The explicit cast throws if the fetched parameter does not implement
            // IAnalogModeParameter. On non-RTD models, both parameters stay null.
            AnalogModeParameter = (IAnalogModeParameter)DeviceModel.GetParameter<IAnalogModeX2Parameter>();
            CalculatedTemperatureParameter = DeviceModel.GetParameter<CalculatedTemperatureX2Parameter>();
        }

        base.InitializeDeviceDocComponents();
    }

    #endregion
}
