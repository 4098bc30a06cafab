/*
 * Connects a byte-array device variable to the parameter model: Value reads the variable, and a
 * write that differs stores the array and then calls WriteToDevice.
 */
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString
{
    /// <summary>
    /// A device parameter holding raw bytes; a value is written only when it differs from the
    /// device's.
    /// </summary>
    public class OctetStringParameter : DeviceParameter<ISensorVariable<byte[]>>, IOctetStringParameter
    {
        public OctetStringParameter(string variableId, int subIndex) : base(variableId, subIndex)
        {
        }

        public OctetStringParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs)
            : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
        }

        public byte[] Value
        {
            get => Variable?.Value;
            set
            {
                // Arrays are compared element by element, so writing [1, 2] over [1, 2] does
                // nothing. A null on either side always goes through to the write, and without a
                // variable nothing happens.
                if (Variable == null || (Variable.Value != null && value != null && System.Linq.Enumerable.SequenceEqual(Variable.Value, value)))
                {
                    return;
                }

                Variable.Value = value;
                WriteToDevice();
            }
        }

        public override object ValueObject
        {
            get => Value;
            // Anything that is not a byte array becomes null here and is then written as null.
            set => Value = value as byte[];
        }

        protected override string GetValueName()
        {
            return nameof(Value);
        }
    }
}
