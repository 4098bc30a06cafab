/*
 * Keeps a nullable DateTime copy of a TimeItem variable, read and written only through the
 * accessor. Assigning a new local value marks the state LocallyChanged, and a missing value is
 * never written. ReadValue replaces the copy and returns true only when the device value differs.
 */
using System;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class TimeSensorVariable : SensorVariable<DateTime?>
    {
        private DateTime? _value;

        public TimeSensorVariable(TimeItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public TimeItem Item { get; }

        public override DateTime? Value
        {
            get => _value;
            set
            {
                // An empty copy always takes the assigned value and marks the state
                // LocallyChanged, even when null is assigned.
                if ( !_value.HasValue || !_value.Equals(value) )
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            }
        }

        public override DateTime? GetDefaultValue() => DefaultValueConverter.GetDefaultValue(Item);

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

            Accessor.Write(Item, _value.Value);
        }

        protected override bool ReadValue()
        {
            var newValue = Accessor.Read(Item);

            // Lifted == is true when both are null or both hold equal ticks. DateTime equality
            // ignores Kind, so values that differ only in Kind return false here.
            if ( newValue == _value )
            {
                return false;
            }

            _value = newValue;
            return true;
        }
    }
}
