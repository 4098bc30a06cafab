/*
 * Exposes the device's long tag with trailing NUL characters stripped by decorating a calculated
 * string parameter. Its value, write and max-length delegates all forward to the source
 * LongTagParameter. That source is looked up on first use and cached for later calls.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class LongTagCalculatedParameter : Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String.CalculatedStringParameterDecoratorBase
    {
        /// <summary>
        /// Stays null until the StringParameter property first resolves the source. After that,
        /// every delegate reuses this reference.
        /// </summary>
        private LongTagParameter _stringParameter;

        public LongTagCalculatedParameter(CalculatedStringParameter parameter) : base(parameter)
        {
            parameter.CalcMaxLengthFunc = CalcMaxLengthFunc;
            parameter.CalcValueFunc = CalcValueFunc;
            parameter.WriteValueAction = WriteValueAction;
        }

        private IStringParameter StringParameter 
            => _stringParameter ??= GetSourceParameter<LongTagParameter>();
        
        private void WriteValueAction(ICollection<IDeviceParameter> parameterCollection, string inputString)
        {
            // Only trailing NULs are removed, so "PT-101\0\0" is stored as "PT-101". NULs inside
            // the text are kept.
            StringParameter.Value = inputString.TrimEnd('\0');
        }
        
        private string CalcValueFunc(ICollection<IDeviceParameter> parameterCollection)
        {
            // The read strips trailing NULs the same way, so a padded device value reads back as
            // the plain tag.
            return StringParameter.Value.TrimEnd('\0');
        }
        
        private int CalcMaxLengthFunc(ICollection<IDeviceParameter> parameterCollection)
        {
            // One character is taken off the source limit, so a source maximum of 32 is reported
            // as 31.
            return StringParameter.GetMaxLength() - 1;
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new CalculatedStringParameterBuilder<LongTagCalculatedParameter>().WithVariableId("Long Tag").WithTitle("Long tag");
        }
    }
}
