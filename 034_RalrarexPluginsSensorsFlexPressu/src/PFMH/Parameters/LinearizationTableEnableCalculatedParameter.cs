/*
 * Shows the integer linearisation-table flag as a boolean by decorating a calculated boolean
 * parameter. The constructor hooks two delegates into the wrapped parameter. Reads map the source
 * LinearizationTableEnableParameter's 0 or 1 to false or true. Writes store true or false back on
 * that source as 1 or 0.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class LinearizationTableEnableCalculatedParameter : CalculatedBooleanParameterDecoratorBase, ILinearizationTableEnableParameter
    {
        public LinearizationTableEnableCalculatedParameter(CalculatedBooleanParameter parameter) : base(parameter)
        {
            // The hooks are assigned on the wrapped parameter itself, so its value calculation and
            // writes run through the private methods below.
            parameter.CalcValueFunc = CalcValueFunc;
            parameter.WriteValueAction = WriteValueAction;
        }

        private void WriteValueAction(ICollection<IDeviceParameter> arg, bool value)
        {
            // A write with no attached source throws InvalidOperationException, so the value is
            // never dropped without notice.
            if (!HasSourceParameter<LinearizationTableEnableParameter>())
            {
                throw new InvalidOperationException("Source parameter not found");
            }

            GetSourceParameter<LinearizationTableEnableParameter>().Value = value ? 1 : 0;
        }

        private bool CalcValueFunc(ICollection<IDeviceParameter> arg)
        {
            // Only 0 and 1 are accepted. A stored value such as 2 reaches the default branch and
            // throws rather than being coerced to a boolean.
            switch (GetSourceParameter<LinearizationTableEnableParameter>().Value)
            {
                case 0:
                    return false;
                case 1:
                    return true;
                default:
                    throw new Exception($"Value out of range. Could not assign value {{}} to bool");
            }
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedBooleanParameterBuilder<LinearizationTableEnableCalculatedParameter>().WithTitle("Linearisation table");
        }
    }
}
