/*
 * Keeps a local string copy of a device variable in _value. Reads, writes and the default value go
 * through a VariableHandler when one was given; otherwise they go through the accessor and the
 * StringItem. Local edits mark the state LocallyChanged, and a null copy is never written.
 * ReadValue returns true only when the device string differs from the copy.
 */
using System;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    public class StringSensorVariable : SensorVariable<string>, IStringSensorVariable
    {
        private string _value;

        public StringSensorVariable(StringItem item, IDataItemAccessor accessor) : base(accessor, item)
        {
            Item = item;
            Initialize();
        }

        public StringSensorVariable(IDataItem item, VariableHandler<string> handler) : base(handler, item)
        {
            // The as cast yields null when the item is not a StringItem. The handler branches
            // below never touch Item.
            Item = item as StringItem;
            Initialize();
        }

        public StringItem Item { get; }

        public override string Value 
        { 
            get => _value;            
            set
            {
                // While _value is null, any assignment, even null, marks the state LocallyChanged.
                // With "abc" stored, assigning "abc" changes nothing, while assigning "abd" stores
                // it and marks the state.
                if ( _value == null || !_value.Equals(value) )
                {
                    _value = value;
                    State = CommonVariableState.Create(VariableState.LocallyChanged);
                }
            } 
        }

        public override string GetDefaultValue() => Handler != null ? Handler.GetDefaultValue() : DefaultValueConverter.GetDefaultValue(Item);

        protected override void InitWithDefaultValue()
        {
            _value = GetDefaultValue();  
        }

        protected override bool IsLocalValueNull() => _value == null;

        protected override void WriteValue()
        {
            if ( _value == null )
            {
                return;
            }

            if (Handler != null) Handler.WriteValue(_value);

            else Accessor.Write(Item, _value);
        }

        protected override bool ReadValue()
        {
            var newValue = Handler != null ? Handler.ReadValue() : Accessor.Read(Item);
            // String == compares contents, so an identical device string returns false and leaves
            // _value and State untouched.
            if (newValue == _value)
            {
                return false;
            }

            _value = newValue;
            return true;
        }
    }
}
