/*
 * Parametrization view of the second input/output document. It restricts where the document
 * appears, so it is offered only inside the input/output parametrization container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.InputOutput;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs.InputOutput.SubDocs;

public sealed class InputOutput2ParametrizationDocViewModel : InputOutput2DocViewModelBase
{
    public InputOutput2ParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) 
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    /// <summary>
    /// Any other host, including the top-level parametrization page, gets false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is InputOutputParametrizationTabbedDocViewModel;
    }
}
