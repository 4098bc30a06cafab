/*
 * Sealed view model with an empty body, so all of its behavior comes from Ssc2DocViewModelBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;

/// <summary>
/// The device model manager and chart area factory go straight to the base constructor; nothing is
/// stored in this class.
/// </summary>
public sealed class Ssc2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : Ssc2DocViewModelBase(deviceModelManager, chartAreaFactory)
{
}
