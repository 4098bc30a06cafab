/*
 * Supplies a sealed view model for the parametrization area whose behaviour all comes from
 * DataAcquisitionDocViewModelBase, since it declares no members of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O500.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization.SubDocs;

public sealed class DataAcquisitionParametrizationDocViewModel : DataAcquisitionDocViewModelBase
{
    /// <summary>
    /// Forwards both dependencies to the base constructor unchanged.
    /// </summary>
    public DataAcquisitionParametrizationDocViewModel(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }
}
