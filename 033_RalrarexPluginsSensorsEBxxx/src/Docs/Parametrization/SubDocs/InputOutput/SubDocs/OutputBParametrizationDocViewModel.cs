/*
 * Binds the generic output document view model to output B for parametrization. It supplies its
 * title, and points the base's function and mode lookups at the device model's output-2
 * parameters.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs;

public sealed class OutputBParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : OutputDocViewModelBase(deviceModelManager, chartAreaFactory)
{
    public override string DisplayName => Visuals.SensorPlugin.Docs.DocTitles.OutputB;

    /// <summary>
    /// Output B maps to the output-2 interfaces. While no device model exists, the null-conditional
    /// call returns null.
    /// </summary>
    protected override IOutputFunctionParameter OutputFunctionParameter => DeviceModel?.GetParameter<IOutput2FunctionParameter>();

    /// <summary>
    /// Like the function lookup, the mode lookup yields null when DeviceModel is null.
    /// </summary>
    protected override IOutputModeParameter OutputModeParameter => DeviceModel?.GetParameter<IOutput2ModeParameter>();

    /// <summary>
    /// The A and B documents share this container type, so the type test alone cannot tell them
    /// apart.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is OutputABParametrizationTabbedDocViewModel;
}
