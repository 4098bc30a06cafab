/*
 * Wraps a long parameter for the variable "Input 100%" and adds no behaviour of its own.
 * `GetBuilder` sets sub-index 0 and a fixed Milliampere unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.DFON.Parameters;

public interface IInputCurrentMaxParameter : ILongParameter
{
}

public class InputCurrentMaxParameter : LongParameterDecoratorBase, IInputCurrentMaxParameter
{
    public InputCurrentMaxParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The same string serves as both variable id and title. The unit here is fixed in the
        // builder, whereas `DisplayOutputUnitParameter` recomputes its unit on every value change.
        return new LongParameterBuilder<InputCurrentMaxParameter>()
            .WithVariableId("Input 100%")
            .WithSubIndex(0)
            .WithTitle("Input 100%")
            .WithUnit(Unit.Milliampere);
    }
}
