/*
 * Device parameter holding text. Value reads the variable's string, or null when there is no
 * variable. A write updates the variable and calls WriteToDevice only when the string differs from
 * the current one.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String
{
    public class StringParameter : DeviceParameter<ISensorVariable<string>>, IStringParameter
    {
        public StringParameter(string variableId, int subIndex) : base(variableId, subIndex)
        {
        }

        public StringParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs)
            : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
        }

        public string Value
        {
            get => GetDeviceValue();
            set => SetDeviceValue(value);
        }

        public override object ValueObject
        {
            get => Value;
            // A non-string object becomes null through the as cast and is written as null whenever
            // the current value is not already null.
            set => Value = value as string;
        }

        public int GetMaxLength()
        {
            // FixedLength limits only an item that is a StringItem. Without a variable, or with
            // another item type, the length is unlimited and reported as int.MaxValue.
            return (Variable?.Item as StringItem)?.FixedLength ?? int.MaxValue;
        }

        protected override string GetValueName()
        {
            return nameof(Value);
        }

        private string GetDeviceValue()
        {
            return Variable?.Value;
        }

        private void SetDeviceValue(string value)
        {
            if (Variable == null)
            {
                return;
            }

            // String == compares ordinally, so only a different string, or a change to or from
            // null, calls WriteToDevice.
            if (Variable.Value == value)
            {
                return;
            }

            Variable.Value = value;
            WriteToDevice();
        }
    }
}
