/*
 * Specializes the shared input/output document view model for the second digital output. It
 * supplies that output's title and fetches its source parameter before base initialization runs.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases.InputOutput;

public abstract class InputOutput2DocViewModelBase : InputOutputDocViewModelBase
{
    protected InputOutput2DocViewModelBase(IDeviceModelManager deviceModelManager,
        IChartAreaFactory chartAreaFactory) : base(deviceModelManager, chartAreaFactory)
    {
    }

    public override string DisplayName
    {
        get { return DocTitles.Output2; }
    }

    protected override void InitializeDeviceDocComponents()
    {
        // A missing device model ends initialization here, skipping the base step too.
        if (DeviceModel == null)
        {
            return;
        }

        // Assigned before the base call so it is already set when the base method runs.
        _digitalOutputSourceParameter = DeviceModel.GetParameter<DigitalOutput2SourceParameter>();
        base.InitializeDeviceDocComponents();
    }
}
