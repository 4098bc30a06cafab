/*
 * Narrows the shared S-output document view model to parametrization: both services go straight to
 * the base, and association requires both the parametrization container and the base's own check.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput;

public sealed class OutputSParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : OutputSDocViewModelBase(deviceModelManager, chartAreaFactory)
{
    public override bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        // The && short-circuits, so the base check on item and model runs only once the item is
        // the parametrization tabbed document.
        return item is ParametrizationTabbedDocViewModel && base.IsAssociatedWithItemAndModel(item, itemModel);
    }
}
