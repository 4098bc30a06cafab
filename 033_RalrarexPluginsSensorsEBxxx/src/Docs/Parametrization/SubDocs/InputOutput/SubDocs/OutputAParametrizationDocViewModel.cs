/*
 * Binds the generic output document view model to output A for parametrization. It supplies its
 * title, and routes the base's function and mode lookups to the device model's output-1
 * parameters.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs.InputOutput.SubDocs;

public sealed class OutputAParametrizationDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : OutputDocViewModelBase(deviceModelManager, chartAreaFactory)
{
    public override string DisplayName => Visuals.SensorPlugin.Docs.DocTitles.OutputA;

    /// <summary>
    /// The null-conditional call yields null while no device model is present, so callers of this
    /// property must handle a missing parameter.
    /// </summary>
    protected override IOutputFunctionParameter OutputFunctionParameter => DeviceModel?.GetParameter<IOutput1FunctionParameter>();

    /// <summary>
    /// Output A reads the output-1 mode parameter, just as its function lookup uses output 1.
    /// </summary>
    protected override IOutputModeParameter OutputModeParameter => DeviceModel?.GetParameter<IOutput1ModeParameter>();

    /// <summary>
    /// The A and B documents both attach to the same combined output tabbed document.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item) => item is OutputABParametrizationTabbedDocViewModel;
}
