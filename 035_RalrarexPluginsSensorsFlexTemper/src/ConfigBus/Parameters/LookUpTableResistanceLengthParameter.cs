/*
 * Declares the long parameter holding the length of the resistance lookup table. It is a decorator
 * over LongParameter, with a static builder that sets its id, title and limits.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class LookUpTableResistanceLengthParameter : LongParameterDecoratorBase, ILookUpTableResistanceLengthParameter
    {

        public LookUpTableResistanceLengthParameter(LongParameter parameter) : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Limits run from 3 to 30, so a two-entry table falls below them. The mV length shares
            // the title "Length", and only the "(Ohm)" suffix keeps the two ids apart.
            return new LongParameterBuilder<LookUpTableResistanceLengthParameter>()
                .WithVariableId("LookupTableLength (Ohm)")
                .WithTitle("Length")
                .WithMaxLimit(30)
                .WithMinLimit(3);
        }
    }
}
