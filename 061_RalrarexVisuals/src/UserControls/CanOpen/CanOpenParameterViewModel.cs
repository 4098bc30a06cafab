/*
 * Adds a decimal/hexadecimal display switch to an IODD parameter for signed and unsigned integer
 * variables. Two editors are kept. The editor present at first use is captured as the decimal one,
 * and a second editor is made by the editor factory in HEX format. Switching converts the
 * displayed text and swaps ValueEditor between the two. The switch is offered from the context
 * menu, and a variable whose display-format metadata reads HEX starts in hex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public class CanOpenParameterViewModel : IoddParameterViewModel
    {
        /// <summary>
        /// One converter serves both directions, turning values into hex text and parsing hex text
        /// back.
        /// </summary>
        private readonly HexInputConverter _hexConverter = new HexInputConverter();
        /// <summary>
        /// Null until InitDisplayFormatHandling runs, so this field also marks whether
        /// initialisation has happened.
        /// </summary>
        private ValueViewModel _decimalValueEditor;
        private ValueViewModel _hexValueEditor;

        public CanOpenParameterViewModel(
            IMenuItem menuItem,
            ISensorVariable variable,
            IPinningContext pinningContext,
            ValueViewModel valueViewModel,
            RangeInfo rangeInfo,
            IClipboard clipboard,
            bool hasDevice = true)
            : base(menuItem, variable, pinningContext, valueViewModel, rangeInfo, clipboard, hasDevice)
        {
            // This runs after the base constructor, so ValueEditor already holds the supplied
            // editor when hex display is applied. The metadata match is case-insensitive.
            var displayFormatMetadata = variable.Item.GetValue<Common.MetaData.DisplayFormatMetaData, string>();
            if (!string.IsNullOrEmpty(displayFormatMetadata) && displayFormatMetadata.Equals("HEX", StringComparison.OrdinalIgnoreCase))
            {
                DisplayFormatToHex();
            }
        }

        public void DisplayFormatToHex()
        {
            InitDisplayFormatHandling();

            // Whitespace is stripped before conversion, so "1 234" is converted as "1234". If
            // conversion fails, the current editor stays in place.
            if (!_hexConverter.TryValueToString(RemoveWhitespace(ValueEditor.DisplayedValue), out var hexString))
            {
                return;
            }

            _hexValueEditor.DisplayedValue = hexString;
            ValueEditor = _hexValueEditor;
        }

        public void DisplayFormatToDecimal()
        {
            InitDisplayFormatHandling();

            // Unsigned variables parse into ulong and signed ones into long. Other variable types,
            // and text that fails to parse, leave the editor unchanged.
            switch (Variable)
            {
                case UIntegerSensorVariable _:
                    if (!_hexConverter.TryStringToValue(ValueEditor.DisplayedValue, out ulong uintValue))
                    {
                        return;
                    }

                    // The parsed number is written back in decimal, for example a parsed value of
                    // 255 becomes the text "255".
                    _decimalValueEditor.DisplayedValue = $"{uintValue}";
                    break;
                case IntegerSensorVariable _:
                    if (!_hexConverter.TryStringToValue(ValueEditor.DisplayedValue, out long intValue))
                    {
                        return;
                    }

                    _decimalValueEditor.DisplayedValue = $"{intValue}";
                    break;
                default:
                    return;
            }

            ValueEditor = _decimalValueEditor;
        }

        public void ChangeDisplayFormat()
        {
            InitDisplayFormatHandling();

            // The direction is chosen by editor identity. Any editor other than the captured
            // decimal one is treated as hex and switched to decimal.
            if (ReferenceEquals(ValueEditor, _decimalValueEditor))
            {
                DisplayFormatToHex();
                return;
            }

            DisplayFormatToDecimal();
        }

        public bool IsDisplayingDecimal()
        {
            // isn't initialized and default is decimal
            if(_decimalValueEditor == null)
            {
                // Before the first switch the current editor is captured as decimal, so this
                // returns true unless ValueEditor is later replaced.
                InitDisplayFormatHandling();
            }

            return ReferenceEquals(ValueEditor, _decimalValueEditor);
        }

        protected override List<ContextMenuItemViewModel> BuildContextMenu()
        {
            var contextMenuItems = base.BuildContextMenu();

            // The menu entry is offered only for the two variable types that
            // DisplayFormatToDecimal can convert.
            if (Variable is UIntegerSensorVariable || Variable is IntegerSensorVariable)
            {
                contextMenuItems.Add(
                        new ContextMenuItemViewModel(
                            "Change decimal/hex display",
                            ChangeDisplayFormat));
            }

            return contextMenuItems;
        }

        private void InitDisplayFormatHandling()
        {
            // was already initialized
            if (_decimalValueEditor != null)
            {
                return;
            }

            var editorFactory = new ValueEditorFactory();
            // Each public method calls this first, so the editor captured here is the one present
            // before any swap.
            _decimalValueEditor = ValueEditor;
            _hexValueEditor = editorFactory.Create(Variable, displayFormat: "HEX");
        }

        private static string RemoveWhitespace(string input)
        {
            // Null input gives null, not an empty string.
            return input != null ? new string(input.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray()) : null;
        }
    }
}
