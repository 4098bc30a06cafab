/*
 * Presents damping as an on/off flag derived from the millisecond value of DampingTimeParameter,
 * where 0 means off. The constructor installs both the read and the write delegate, so reading or
 * writing this flag only reads or changes that damping time.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class DampingEnabledParameter : CalculatedBooleanParameterDecoratorBase
{
    private const uint ParameterNotSupportedValue = 0xFFFF;

    public DampingEnabledParameter(CalculatedBooleanParameter parameter) : base(parameter)
    {
        parameter.CalcValueFunc = CalcValueFunc;
        parameter.WriteValueAction = WriteValueAction;
    }

    /// <summary>
    /// Switching on from 0 writes 20 ms, which is the lower bound of
    /// DampingTimeCalculatedParameter's limiter. Switching off writes 0. Switching on when the time
    /// is already nonzero leaves it unchanged.
    /// </summary>
    private void WriteValueAction(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg1, bool isEnabled)
    {
        if (isEnabled && GetSourceParameter<DampingTimeParameter>().Value == 0)
        {
            GetSourceParameter<DampingTimeParameter>().Value = 20;
        }

        if (!isEnabled)
        {
            GetSourceParameter<DampingTimeParameter>().Value = 0;
        }
    }

    /// <summary>
    /// The flag is true only when the time is neither 0 nor the marker 0xFFFF; a time of 500 gives
    /// true.
    /// </summary>
    private bool CalcValueFunc(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var v = GetSourceParameter<DampingTimeParameter>().Value;

        return v != 0 && v != ParameterNotSupportedValue;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedBooleanParameterBuilder<DampingEnabledParameter>()
            .WithVariableId("DampingTimeMS");
    }
}
