using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

namespace Ralrarex.Plugins.Sensors.CleverLevel;

/// <summary>
/// Base of the LxFS models (Flex-3001 and Flex-3003): the measuring range, the analog output's
/// zoom and PWM period with the output mode calculated from them, the sensor damping and the actual
/// measured value, which the LxFS groups show.
/// </summary>
public abstract class CleverLevelFlexDeviceModelLxFSBase : CleverLevelFlexDeviceModelBase
{
    protected CleverLevelFlexDeviceModelLxFSBase(
        ISensor sensor,
        IVariableSyncManager variableSyncManager,
        IDeviceCommandFactory deviceCommandFactory,
        IBuilderContainer builderContainer,
        IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
        IFlexFactoryResetStrategyFactory factoryResetStrategyFactory)
        : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer,
            flexParameterValueChangeHandlerFactory, factoryResetStrategyFactory, false)
    {
    }

    public override int MeasurementXMax => 100;

    public override double WindowTriggerFactor => MeasurementValueScaleFactor;

    public override double ThreePointGraphFactor => MeasurementValueScaleFactor;

    protected override void AttachParameters()
    {
        // The raw values first, then the scaled and calculated ones that name them as sources.
        AttachParameter<RangeMinParameter>();
        AttachParameter<RangeMaxParameter>();
        AttachParameter<RangeHysteresisParameter>();
        AttachParameter<AnalogZoomFromParameter>();
        AttachParameter<AnalogZoomToParameter>();
        AttachParameter<PwmTimePeriodParameter>();
        AttachParameter<ActualMeasureValueParameter>();
        // The input settings group shows the sensor damping beside the range.
        AttachParameter<InputDampingParameter>();
        // The output settings group shows the output polarity (a model maps its raw values).
        AttachParameter<OutputPolarityParameter>();
        AttachParameter<VirtualRangeHysteresisVisibilityParameter>();
        AttachParameter<RangeMinScaledParameter>();
        AttachParameter<RangeMaxScaledParameter>();
        AttachParameter<RangeHysteresisScaledParameter>();
        AttachParameter<AnalogZoomFromScaledParameter>();
        AttachParameter<AnalogZoomToScaledParameter>();
        AttachParameter<ActualMeasureValueScaledParameter>();
        AttachParameter<CalculatedOutputModeParameter>();
    }
}
