/*
 * Declares the float parameter for the upper input value of the resistance lookup table. It is a
 * thin decorator over FloatParameter, with a static builder that fixes its variable id, Ohm unit
 * and limits.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class LookUpResistanceUrvParameter : FloatParameterDecoratorBase, ILookUpResistanceUrvParameter
    {

        public LookUpResistanceUrvParameter(FloatParameter parameter) : base(parameter)
        {

        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The "(Ohm)" suffix keeps this id apart from the mV variant. Limits run from 0 to
            // 7000, so a value of 7500 lies outside them.
            return new FloatParameterBuilder<LookUpResistanceUrvParameter>()
                .WithVariableId("LookupTableInputValUrv (Ohm)")
                .WithUnit(Unit.Ohm)
                .WithMaxLimit(7000)
                .WithMinLimit(0);
        }
    }
}
