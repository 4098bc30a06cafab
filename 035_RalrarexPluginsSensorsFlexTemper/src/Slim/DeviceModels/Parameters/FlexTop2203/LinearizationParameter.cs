/*
 * Presents a calculated on/off flag for the linearisation table, stored in SensorTypeParameter.
 * The flag only exists in millivolt mode. It reads true only when InputSignalParameter is
 * MilliVolt and the sensor type equals 1. Writing stores 1 or 0 there in the same mode and does
 * nothing otherwise.
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class LinearizationParameter : CalculatedBooleanParameterDecoratorBase, ILinearizationTableEnableParameter
{
    public LinearizationParameter([NotNull] CalculatedBooleanParameter parameter)
        : base(parameter)
    {
        parameter.CalcValueFunc = CalcValueFunc;
        parameter.WriteValueAction = WriteValueAction;
    }

    private void WriteValueAction(ICollection<IDeviceParameter> sourceParameters, bool value)
    {
        var inputSignal = GetSourceParameter<InputSignalParameter>();

        // In thermocouple mode the write is dropped, so setting the flag has no effect and it
        // keeps reading false.
        if (inputSignal.Value == (long)InputSignalParameter.States.MilliVolt)
        {
            GetSourceParameter<SensorTypeParameter>().Value = value ? 1 : 0;
        }
    }

    private bool CalcValueFunc(ICollection<IDeviceParameter> arg)
    {
        var inputSignal = GetSourceParameter<InputSignalParameter>();
        var sensorType = GetSourceParameter<SensorTypeParameter>();

        if (inputSignal.Value == (long)InputSignalParameter.States.MilliVolt)
        {
            // Any sensor type other than 1, not just 0, reads as disabled.
            return sensorType.Value == 1;
        }

        return false;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Both parameters read by the delegates are registered as sources here, which is what lets
        // GetSourceParameter find them.
        return new CalculatedBooleanParameterBuilder<LinearizationParameter>()
              .WithTitle("Linerarization table")
              .WithSourceParameter<InputSignalParameter>()
              .WithSourceParameter<SensorTypeParameter>();
    }
}
