/*
 * Nullable boolean sensor variable that reads and writes its value through a data item accessor or
 * through a VariableHandler, depending on the constructor used. It supplies the typed hooks that
 * SensorVariable calls: default initialisation, null test, read and write. Both constructors call
 * Initialize last, after Item is set, because the default value may come from Item.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class BooleanSensorVariable : SensorVariable<bool?>, IBooleanSensorVariable
    {
        public BooleanSensorVariable(BooleanItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public BooleanSensorVariable(IDataItem item, VariableHandler<bool?> handler) : base(handler, item)
        {
            // The as cast leaves Item null for a non-BooleanItem, but on this path read, write and
            // default all go through Handler.
            Item = item as BooleanItem;
            Initialize();
        }

        public BooleanItem Item { get; }

        private bool? _value;
        public override bool? Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override bool? GetDefaultValue()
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
