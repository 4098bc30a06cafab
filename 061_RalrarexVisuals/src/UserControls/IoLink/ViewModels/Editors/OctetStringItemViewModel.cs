/*
 * Editor for an octet-string variable, shown and typed as space-separated two-digit hex bytes. The
 * local buffer is sized from the item's string length at construction. Parsing rewrites that
 * buffer in place, padding unused bytes with zero, and `Apply` hands the buffer to the variable.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class OctetStringItemViewModel : ValueEditorViewModel
    {
        private readonly ISensorVariable<byte[]> _variable;
        private byte[] _localValue;

        public OctetStringItemViewModel(
            ISensorVariable<byte[]> variable)
            : base(variable)
        {
            _variable = variable;

            var size = _variable.Item.GetStringLength();

            // A positive string length gives a zero-filled buffer of that size; zero or less gives
            // an empty array, which then rejects any typed byte.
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

        public override void Apply()
        {
            _variable.Value = _localValue;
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

            // Compares the two arrays element by element, so different arrays with the same bytes
            // count as equal.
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

            // Formats each byte as two uppercase hex digits, for example {0x0A, 0xFF} → "0A FF",
            // which the parser below accepts back.
            return string.Join(" ", _localValue.Select(b => string.Format("{0:X2}", b)));
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            // Runs of spaces are collapsed, so "  0A   ff " gives two tokens. Empty text yields no
            // tokens and an all-zero buffer.
            var tokens = value.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

            var bytes = new List<byte>();
            var errorsList = new List<string>();

            foreach (var token in tokens)
            {
                // `AllowHexSpecifier` parses bare hex digits such as "ff" or "3", but not a "0x"
                // prefix. Each token must fit in one byte.
                if (byte.TryParse(token, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var b))
                {
                    bytes.Add(b);
                }
                else
                {
                    errorsList.Add(token);
                }
            }

            // Every bad token is listed, joined by ';', and nothing is written, so the buffer is
            // unchanged on error.
            if (errorsList.Count > 0)
            {
                return "Error parsing hex values: " + string.Join(";", errorsList);
            }

            if (_localValue == null)
            {
                // Integer division sizes the buffer from the bit length, for example 20 bits gives
                // 2 bytes.
                _localValue = new byte[_variable.Item.BitLength/8];
            }

            // Checked before writing, so an overlong input never partly overwrites the buffer.
            if (bytes.Count > _localValue.Length)
            {
                return string.Format("Maximal {0} bytes allowed.",
                    _localValue.Length);
            }

            // With a 4-byte buffer, input "01 02" leaves 01 02 00 00.
            for (var i = 0; i < _localValue.Length; i++)
            {
                if (bytes.Count > i)
                {
                    _localValue[i] = bytes[i];
                }
                else
                {
                    _localValue[i] = 0;
                }
            }

            return null;
        }

        protected override void ReadFromVariableInternal()
        {
            // After this read the local buffer is a copy of the variable's array, so parsing later
            // writes only into the copy.
            _localValue = _variable.Value?.ToArray();
        }
    }
}
