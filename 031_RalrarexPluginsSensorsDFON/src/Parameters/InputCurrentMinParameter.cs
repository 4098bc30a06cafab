/*
 * Describes the input-current minimum as a long parameter bound to the device variable "Input 0%"
 * at sub-index 0 and shown in milliamperes. The class only wraps an existing LongParameter, and
 * the empty interface lets callers refer to it by type.
 */
namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

public interface IInputCurrentMinParameter : ILongParameter
{
}

public class InputCurrentMinParameter : LongParameterDecoratorBase, IInputCurrentMinParameter
{
    public InputCurrentMinParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // LinearisationInputLimitParameter multiplies this parameter's Value by its Factor to form
        // its lower bound.
        return new LongParameterBuilder<InputCurrentMinParameter>()
            .WithVariableId("Input 0%")
            .WithSubIndex(0)
            .WithTitle("Input 0%")
            .WithUnit(Unit.Milliampere);
    }
}
