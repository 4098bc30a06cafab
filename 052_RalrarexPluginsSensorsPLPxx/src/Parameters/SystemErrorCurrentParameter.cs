/*
 * Declares the PLPxx system error current parameter. It is a long-valued parameter decorator whose
 * builder maps it to a device variable and sets its unit, limits, factor and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PLPxx.Parameters;


/// <summary>

/// Device model key and typed access for <see cref="SystemErrorCurrentParameter"/>.

/// </summary>

public interface ISystemErrorCurrentParameter : ILongParameter

{

}

public class SystemErrorCurrentParameter : LongParameterDecoratorBase, ISystemErrorCurrentParameter
{
    public SystemErrorCurrentParameter(LongParameter parameter) : base(parameter)
    {

    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Ties the parameter to sub-index 2 of the named variable, with a milliampere unit, limits
        // of 2.4 to 23 and a factor of 0.001.
        return new LongParameterBuilder<SystemErrorCurrentParameter>()
            .WithVariableId("V_Current_Output_Error_Indication")
            .WithSubIndex(2)
            .WithUnit(Unit.Milliampere)
            .WithMinLimit(2.4)
            .WithMaxLimit(23)
            .WithFactor(0.001)
            .WithTitle("System error current");
    }
}
