/*
 * Reports whether damping is supported by checking the value of DampingTimeParameter. Only the
 * read delegate is installed, and the builder sets just the variable id "DampingPossible".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class DampingPossibleParameter : CalculatedBooleanParameterDecoratorBase
{
    private const uint ParameterNotSupportedValue = 0xFFFF;

    public DampingPossibleParameter(CalculatedBooleanParameter parameter) : base(parameter)
    {
        parameter.CalcValueFunc = CalcValueFunc;
    }

    /// <summary>
    /// Any value other than the marker 0xFFFF counts as supported. That includes 0, which
    /// DampingEnabledParameter reads as damping switched off.
    /// </summary>
    private bool CalcValueFunc(ICollection<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> arg)
    {
        var v = GetSourceParameter<DampingTimeParameter>().Value;

        return v != ParameterNotSupportedValue;
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedBooleanParameterBuilder<DampingPossibleParameter>()
            .WithVariableId("DampingPossible");
    }
}
