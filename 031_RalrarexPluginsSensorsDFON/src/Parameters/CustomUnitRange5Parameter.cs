/*
 * Declares a long parameter bound to device variable CustomUnit5 at sub-index 0 under the title
 * "Custom unit". The class only passes its LongParameter to the decorator base and adds no logic,
 * so the builder alone ties it to the device.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
namespace Ralrarex.Plugins.Sensors.DFON.Parameters
{
   public interface ICustomUnitRange5Parameter : ILongParameter
   {
   }

   public class CustomUnitRange5Parameter : LongParameterDecoratorBase, ICustomUnitRange5Parameter, IParameterWithDeviceStates
   {
        public CustomUnitRange5Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The title is the same as the other custom unit parameters, so only the variable id
            // tells them apart.
            return new LongParameterBuilder<CustomUnitRange5Parameter>()
                .WithVariableId("CustomUnit5")
                .WithSubIndex(0)
                .WithTitle("Custom unit");
        }
    }
}
