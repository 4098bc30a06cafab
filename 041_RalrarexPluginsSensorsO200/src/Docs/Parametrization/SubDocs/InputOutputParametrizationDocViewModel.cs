/*
 * Exposes the parametrization document's input/output view model, which adds nothing to
 * InputOutputDocViewModelBase and only passes both services to its constructor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs {
    public sealed class InputOutputParametrizationDocViewModel : InputOutputDocViewModelBase
    {
        public InputOutputParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
        {
        }
    }
}
