/*
 * Specializes the input/output doc view model for digital output 2. It titles the doc with
 * DocTitles.Output2 and, during essential-parameter initialization, binds OutputModeParameter to
 * the output-2 source parameter and refreshes it before continuing with the base initialization.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;

public abstract class InputOutput2DocViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutput2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    /// <inheritdoc />
    public override string DisplayName => DocTitles.Output2;

    protected override void InitializeEssentialParameters()
    {
        // The requested interface type is what selects output 2 here rather than output 1; the
        // steps that follow are the same.
        OutputModeParameter = DeviceModel.GetParameter<IDigitalOutput2SourceParameter>();
        OutputModeParameter.UpdateIfDynamicOrNotInSync();
        base.InitializeEssentialParameters();
    }
}
