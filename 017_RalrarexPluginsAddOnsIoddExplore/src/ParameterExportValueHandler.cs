/*
 * Turns a parameter's value editor into the object to export, choosing the conversion by the
 * editor's runtime type. Combo boxes, strings and booleans give their current or displayed value
 * directly, and octet strings become byte arrays. Float, unsigned and signed integer text is
 * parsed culture-aware and, when a scaling handler is given, passed through ScaleFromDisplay.
 * Integers whose first display format is hex are parsed by a hex handler sized to the item's bit
 * length instead, and unknown editor types or unparsable text yield null.
 */
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using System;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class ParameterExportValueHandler
    {
        public object GetValue(ParameterViewModel paramVm, ScalingHandler scalingHandler)
        {
            ValueViewModel valueEditor = paramVm.ValueEditor;

            // Arms are tried top to bottom and the first matching type wins; an empty or null
            // octet string exports as an empty string, not an empty byte array.
            return valueEditor switch
            {
                ComboBoxViewModel comboBoxViewModel =>
                    comboBoxViewModel.GetCurrentValue(),

                StringItemViewModel stringItemViewModel =>
                    stringItemViewModel.DisplayedValue,

                BooleanViewModel booleanViewModel =>
                    booleanViewModel.Value,

                OctetStringItemViewModel octetStringItemViewModel => 
                    octetStringItemViewModel.DisplayedValue.IsNullOrEmpty() 
                        ? string.Empty 
                        : ToByteArray(octetStringItemViewModel.DisplayedValue),

                FloatItemViewModel floatViewModel =>
                    GetFloatValue(floatViewModel, scalingHandler),

                UIntegerItemViewModel uIntegerViewModel =>
                    GetUIntegerValue(uIntegerViewModel, scalingHandler, paramVm),

                IntegerItemViewModel integerViewModel =>
                    GetIntegerValue(integerViewModel, scalingHandler, paramVm),

                _ => null
            };
        }

        private static object GetFloatValue(FloatItemViewModel floatVm, ScalingHandler scalingHandler)
        {
            // On parse failure null is returned, so the export helper stores no entry for a new
            // variable ID.
            if (!CultureUtils.TryParseNumber<float>(floatVm.DisplayedValue, out var result))
            {
                return null;
            }

            if (scalingHandler == null)
            {
                return result;
            }

            
            // The scaled float replaces the parsed display value.
            scalingHandler.ScaleFromDisplay(result, out float scaledValue);
            return scaledValue;
        }

        private static object GetIntegerValue(IntegerItemViewModel integerVm, ScalingHandler scalingHandler, ParameterViewModel paramVm)
        {
            // The hex check comes first, so hex values skip both number parsing and scaling.
            if (IsHexDisplayFormat(paramVm))
            {
                return ParseIntegerHexadecimalValue(paramVm.Item.BitLength, integerVm.DisplayedValue);
            }
            
            // Parsed as long; the scaled result is also a long.
            if (!CultureUtils.TryParseNumber<long>(integerVm.DisplayedValue, out var result))
            {
                return null;
            }

            if (scalingHandler == null)
            {
                return result;
            }

            scalingHandler.ScaleFromDisplay(result, out long scaledValue);
            return scaledValue;
        }

        private static object GetUIntegerValue(UIntegerItemViewModel uIntegerVm, ScalingHandler scalingHandler, ParameterViewModel paramVm)
        {
            if (IsHexDisplayFormat(paramVm))
            {
                return ParseUIntegerHexadecimalValue(paramVm.Item.BitLength, uIntegerVm.DisplayedValue);
            }
        
            // Parsed as ulong, so a displayed "-5" fails and the method returns null.
            if (!CultureUtils.TryParseNumber<ulong>(uIntegerVm.DisplayedValue, out var result))
            {
                return null;
            }

            if (scalingHandler == null)
            {
                return result;
            }

            scalingHandler.ScaleFromDisplay(result, out ulong scaledValue);
            return scaledValue;
        }

        private static object ParseIntegerHexadecimalValue(int bitLength, string displayedValue)
        {
            // The parse result of the bit-length-sized handler is returned unchanged.
            var handler = new IntegerHexDisplayFormatHandler(bitLength);
            return handler.ParseFromDisplay(displayedValue);
        }

        private static object ParseUIntegerHexadecimalValue(int bitLength, string displayedValue)
        {
            var handler = new UIntegerHexDisplayFormatHandler(bitLength);
            return handler.ParseFromDisplay(displayedValue);
        }

        private static byte[] ToByteArray(string byteArrayString)
        {
            // Expects hex bytes separated by single spaces, e.g. "0A FF 10" becomes {0x0A, 0xFF,
            // 0x10}.
            string[] bytes = byteArrayString.Split(' ');
            var newBytes = new byte[bytes.Length];

            for (var i = 0; i < bytes.Length; i++)
            {
                newBytes[i] = Convert.ToByte(bytes[i], 16);
            }

            return newBytes;
        }

        private static bool IsHexDisplayFormat(ParameterViewModel paramVm)
        {
            // Only the first display format returned decides whether the value is read as hex.
            return paramVm.GetDisplayFormats().FirstOrDefault().Type == DisplayFormatType.Hex;
        }

    }
}
