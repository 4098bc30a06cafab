/*
 * Sealed view model with an empty body, so all of its behavior comes from the data acquisition
 * base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization.SubDocs;

/// <summary>
/// Both parameters go straight to the base constructor; nothing is stored in this class.
/// </summary>
public sealed class DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : DataAcquisitionDocViewModelBase(deviceModelManager, chartAreaFactory)
{
}
