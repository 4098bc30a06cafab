/*
 * Read-only view of an octet-string variable. It shows the bytes as space-separated uppercase hex,
 * or a status name when the variable is a detailed device status. The local field holds the
 * variable's array itself, not a copy.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Utils;
using System;
using System.Linq;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class OctetStringReadonlyItemViewModel : ValueViewModel
    {
        private readonly ISensorVariable<byte[]> _variable;
        private byte[] _localValue;

        public OctetStringReadonlyItemViewModel(
            ISensorVariable<byte[]> variable)
            : base(variable)
        {
            _variable = variable;

            var size = variable.Item.GetStringLength();

            if (size > 0)
            {
                _localValue = new byte[size];
            }
            else
            {
                _localValue = Array.Empty<byte>();
            }

            Initialize();
        }

        protected override bool IsLocalValueNull()
        {
            return _localValue == null;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            if (_localValue == null && _variable.Value == null)
            {
                return true;
            }

            if (_localValue == null)
            {
                return false;
            }

            if (_variable.Value == null)
            {
                return false;
            }

            return _localValue.SequenceEqual(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (_localValue == null)
            {
                return string.Empty;
            }

            if (_localValue.Length == 0)
            {
                return string.Empty;
            }

            // Reached only for a non-empty buffer; for such a variable, the status name replaces
            // the hex text.
            if (_variable.IsDetailedDeviceStatus())
            {
                return _variable.GetDetailedDeviceStatusName();
            }

            return string.Join(" ", _localValue.Select(b => string.Format("{0:X2}", b)));
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }        
    }
}
