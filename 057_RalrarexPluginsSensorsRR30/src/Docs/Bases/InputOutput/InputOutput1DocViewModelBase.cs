/*
 * Specializes the input/output doc view model for digital output 1. When essential parameters are
 * initialized, it takes the output-1 source parameter from the device model, stores it as
 * OutputModeParameter and refreshes it, then hands off to the base initialization.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput;

public abstract class InputOutput1DocViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutput1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager, chartAreaFactory)
    {
    }

    protected override void InitializeEssentialParameters()
    {
        OutputModeParameter = DeviceModel.GetParameter<IDigitalOutput1SourceParameter>();
        OutputModeParameter.UpdateIfDynamicOrNotInSync();
        // Called last, so OutputModeParameter is already assigned and refreshed when the base step
        // runs.
        base.InitializeEssentialParameters();
    }
}
