/*
 * Declares the long parameter for the length of the mV linearisation table. It wraps a
 * LongParameter and provides a static builder with its id, title and limits.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class MvLinearisationTableLengthParameter : LongParameterDecoratorBase, IMvLinearisationTableLengthParameter
    {

        public MvLinearisationTableLengthParameter(LongParameter parameter) : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses the same 3 to 30 limits and "Length" title as the Ohm table length, so a
            // three-entry table is the smallest allowed. Only the "(mV)" suffix in the id
            // separates the two.
            return new LongParameterBuilder<MvLinearisationTableLengthParameter>()
                .WithVariableId("LookupTableLength (mV)")
                .WithTitle("Length")
                .WithMaxLimit(30)
                .WithMinLimit(3);
        }
    }
}
