/*
 * Specializes the shared input/output document view model for the first digital output. It looks
 * up that output's source parameter on the device model and then hands over to the base class to
 * finish initialization.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output1;
using Ralrarex.Visuals.ChartArea;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases.InputOutput;

public abstract class InputOutput1DocViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutput1DocViewModelBase(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    protected override void InitializeDeviceDocComponents()
    {
        // With no device model, neither the parameter lookup nor the base initialization runs.
        if (DeviceModel == null)
        {
            return;
        }

        _digitalOutputSourceParameter = DeviceModel.GetParameter<DigitalOutput1SourceParameter>();
        base.InitializeDeviceDocComponents();
    }
}
