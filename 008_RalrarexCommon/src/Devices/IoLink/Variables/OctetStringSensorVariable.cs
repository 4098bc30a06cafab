/*
 * Byte array sensor variable. It works like the nullable scalar variants but compares contents
 * rather than references, both when the local value is assigned and when a device read is checked
 * for change. It reads and writes through the handler when one was given, otherwise through the
 * accessor with Item.
 */
using System.Linq;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class OctetStringSensorVariable : SensorVariable<byte[]>
    {
        public OctetStringSensorVariable(OctetStringItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public OctetStringSensorVariable(IDataItem item, VariableHandler<byte[]> handler) : base(handler, item)
        {
            Item = item as OctetStringItem;
            Initialize();
        }

        public OctetStringItem Item { get; }

        private byte[] _value;
        public override byte[] Value
        {
            get => _value;
            set
            {
                // When both arrays are present, the state changes only if the contents differ.
                // Assigning a new array {1,2} over {1,2} keeps the old reference and the old
                // state.
                if (_value != null && value != null)
                {
                    if (!_value.SequenceEqual(value))
                    {
                        _value = value;
                        State = CommonVariableState.Create(VariableState.LocallyChanged);
                    }
                }
                else if (_value != null || value != null)
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override byte[] GetDefaultValue()
        {
            return Handler != null ? Handler.GetDefaultValue() : DefaultValueConverter.GetDefaultValue(Item);
        }

        protected override void InitWithDefaultValue()
        {
            _value = GetDefaultValue();
        }

        protected override bool IsLocalValueNull()
        {
            return _value == null;
        }

        protected override void WriteValue()
        {
            if (_value == null) return;
            if (Handler != null) Handler.WriteValue(_value);
            else Accessor.Write(Item, _value);
        }

        protected override bool ReadValue()
        {
            var read = Handler != null ? Handler.ReadValue() : Accessor.Read(Item);

            // value has not changed
            if (_value?.SequenceEqual(read) == true)
            {
                return false;
            }

            _value = read;
            return true;
        }
    }
}
