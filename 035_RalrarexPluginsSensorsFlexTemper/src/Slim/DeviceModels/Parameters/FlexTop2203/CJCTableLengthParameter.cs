/*
 * Exposes the device variable CJC_Table_Length as a long parameter. The decorator adds no
 * behaviour of its own, and GetBuilder is the factory that binds this class to that variable id.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class CJCTableLengthParameter : LongParameterDecoratorBase
{
    public CJCTableLengthParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the variable id is configured: no title, number format or states are attached here.
        return new LongParameterBuilder<CJCTableLengthParameter>()
              .WithVariableId("CJC_Table_Length");
    }
}
