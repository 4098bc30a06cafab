/*
 * Ties the shared encoder document view model to parametrization by passing both services to the
 * base and accepting only the parametrization tabbed document as its container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs;

public sealed class EncoderParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartFactory) : EncoderDocViewModelBase(deviceModelManager, chartFactory)
{
    /// <summary>
    /// A null item or any other item type fails the type test and yields false.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is ParametrizationTabbedDocViewModel;
}
