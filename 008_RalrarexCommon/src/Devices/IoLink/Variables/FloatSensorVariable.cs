/*
 * Nullable float counterpart of the boolean sensor variable. The value lives in _value, and
 * SensorVariable drives it through the default, null-test, read and write hooks, using either the
 * accessor with a FloatItem or a VariableHandler. Initialize runs last in each constructor, so
 * Item is already set when the default is computed.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class FloatSensorVariable : SensorVariable<float?>, IFloatSensorVariable
    {
        public FloatSensorVariable(FloatItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public FloatSensorVariable(IDataItem item, VariableHandler<float?> handler) : base(handler, item)
        {
            Item = item as FloatItem;
            Initialize();
        }

        public FloatItem Item { get; }

        private float? _value;
        public override float? Value
        {
            get => _value;
            set
            {
                // Lifted != on float? never finds NaN equal to itself, so assigning NaN always
                // marks the variable LocallyChanged, even when it already holds NaN.
                if (_value != value)
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override float? GetDefaultValue()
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
            // A null value is never sent. The write then counts as done, and the caller marks the
            // variable synced.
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
