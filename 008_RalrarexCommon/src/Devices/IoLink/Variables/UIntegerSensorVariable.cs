/*
 * Keeps a nullable ulong copy of an unsigned-integer variable. Device access and the default value
 * use a VariableHandler when the constructor supplied one; otherwise they use the accessor and the
 * UIntegerItem. Local edits mark the state LocallyChanged, and a null copy is never written.
 * ReadValue returns true only when the device value differs from the copy.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class UIntegerSensorVariable : SensorVariable<ulong?>, IUIntegerSensorVariable
    {
        private ulong? _value;

        public UIntegerSensorVariable(UIntegerItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public UIntegerSensorVariable(IDataItem item, VariableHandler<ulong?> handler) : base(handler, item)
        {
            // The cast gives null for other item types. The handler branches never read Item.
            Item = item as UIntegerItem;
            Initialize();
        }

        public UIntegerItem Item { get; }

        public override ulong? Value
        {
            get => _value;
            set
            {
                // Checks both the number and its presence. Going from null to 0 is a change
                // because HasValue differs, while 5 to 5 is not. Unlike the string and time
                // variables, assigning null over null marks nothing.
                if (_value.GetValueOrDefault() != value.GetValueOrDefault() || _value.HasValue != value.HasValue)
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override ulong? GetDefaultValue() => Handler != null ? Handler.GetDefaultValue() : DefaultValueConverter.GetDefaultValue(Item);

        protected override void InitWithDefaultValue()
        {
            _value = GetDefaultValue();
        }

        protected override bool IsLocalValueNull() => !_value.HasValue;

        protected override void WriteValue()
        {
            if (!_value.HasValue)
            {
                return;
            }

            if (Handler != null) Handler.WriteValue(_value);

            else Accessor.Write(Item, _value.Value);
        }

        protected override bool ReadValue()
        {
            var newValue = Handler != null ? Handler.ReadValue() : Accessor.Read(Item);
            if (newValue == _value)
            {
                return false;
            }

            _value = newValue;
            return true;
        }
    }
}
