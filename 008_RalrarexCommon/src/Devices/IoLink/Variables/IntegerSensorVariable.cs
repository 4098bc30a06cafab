/*
 * Nullable 64-bit integer sensor variable laid out like the boolean and float variants. _value
 * holds the local copy and the setter flags local edits. ReadValue and WriteValue move the value
 * to or from the device through Handler when one was given, otherwise through Accessor and Item.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class IntegerSensorVariable : SensorVariable<long?>, IIntegerSensorVariable
    {
        public IntegerSensorVariable(IntegerItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public IntegerSensorVariable(IDataItem item, VariableHandler<long?> handler) : base(handler, item)
        {
            // Item stays null unless the given item is an IntegerItem; the handler path does not
            // use it.
            Item = item as IntegerItem;
            Initialize();
        }

        public IntegerItem Item { get; }

        private long? _value;
        public override long? Value
        {
            get => _value;
            set
            {
                // Equal assignments, including null over null, leave the state untouched.
                if (_value != value)
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override long? GetDefaultValue()
        {
            return Handler != null ? Handler.GetDefaultValue() : DefaultValueConverter.GetDefaultValue(Item);
        }

        protected override void InitWithDefaultValue()
        {
            _value = GetDefaultValue();
        }

        protected override bool IsLocalValueNull()
        {
            return !_value.HasValue;
        }

        protected override void WriteValue()
        {
            if (!_value.HasValue) return;
            if (Handler != null) Handler.WriteValue(_value);
            else Accessor.Write(Item, _value.Value);
        }

        protected override bool ReadValue()
        {
            var read = Handler != null ? Handler.ReadValue() : Accessor.Read(Item);

            // value has not changed
            if (read == _value)
            {
                return false;
            }

            _value = read;
            return true;
        }
    }
}
