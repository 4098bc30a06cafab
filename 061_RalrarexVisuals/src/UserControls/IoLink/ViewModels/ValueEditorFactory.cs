/*
 * Chooses the editor view model for a sensor variable. It picks by the variable's value type and
 * by whether the variable is writable. Scaling and the display format string go into type-specific
 * format handlers.
 */
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class ValueEditorFactory : IValueEditorFactory
    {
        public ScalingHandler CreateScalingHandler(IMenuItem menuItem)
        {
            // A menu item with no scaling metadata yields a null handler. The format handlers
            // below then receive that null.
            Scaling scaling = menuItem.GetMetaDataValue<ScalingMetaData, Scaling>();
            if (scaling == null)
            {
                return null;
            }

            return new ScalingHandler(scaling.Gradient, scaling.Offset);
        }

        /// <summary>
        /// Without scaling, access or display format, the variable's own access decides and the
        /// value shows unscaled in decimal.
        /// </summary>
        public ValueViewModel Create(ISensorVariable variable, ScalingHandler scalingHandler = null, Access access = Access.Unknown,
                                     string displayFormat = null)
        {
            // A missing variable still gets a view model, a placeholder, so callers never get null
            // back.
            if (variable == null)
            {
                return new NoValueEditorViewModel();
            }

            bool isWritable = CheckIfVariableIsWritable(variable, access);

            return isWritable
                ? CreateWritableViewModel(variable, scalingHandler, displayFormat)
                : CreateReadonlyViewModel(variable, scalingHandler, displayFormat);
        }

        private static bool CheckIfVariableIsWritable(ISensorVariable variable, Access access)
        {
            bool isWritable = false;
            // Unknown defers to the item's own IsWritable, and WriteOnly and ReadWrite force an
            // editor. Any other access value leaves isWritable false, so the variable is shown
            // read-only.
            switch (access)
            {
                case Access.Unknown:
                {
                    isWritable = variable.Item.IsWritable;
                    break;
                }

                case Access.WriteOnly:
                {
                    isWritable = true;
                    break;
                }

                case Access.ReadWrite:
                {
                    // Handling of read/write inputs
                    Debug.Assert(variable.Item.IsWritable,
                                 "Input parameter with access rights read/write expected.");
                    isWritable = true;
                    break;
                }
            }

            return isWritable;
        }

        private static ValueViewModel CreateReadonlyViewModel(ISensorVariable variable, ScalingHandler scalingHandler,
                                                              string displayFormat)
        {
            // Matches on the generic value type of the variable. A value type not listed here
            // falls through to UnknownItemViewModel.
            switch (variable)
            {
                case ISensorVariable<bool?> boolVariable:
                {
                    return new BooleanReadonlyViewModel(boolVariable, CreateBooleanDisplayFormatHandler(displayFormat));
                }

                case ISensorVariable<long?> iVariable:
                {
                    return new IntegerReadonlyItemViewModel(iVariable,
                        CreateIntegerDisplayFormatHandler(scalingHandler, displayFormat, variable.Item.BitLength));
                }

                case ISensorVariable<ulong?> uiVariable:
                {
                    return new UIntegerReadonlyItemViewModel(uiVariable,
                        CreateUIntegerDisplayFormatHandler(scalingHandler, displayFormat, variable.Item.BitLength));
                }

                case ISensorVariable<float?> fVariable:
                {
                    return new FloatReadonlyItemViewModel(fVariable,
                        CreateFloatDisplayFormatHandler(scalingHandler, displayFormat));
                }

                case ISensorVariable<string> sVariable:
                {
                    return new StringReadonlyItemViewModel(sVariable);
                }

                case ISensorVariable<byte[]> osVariable:
                {
                    return new OctetStringReadonlyItemViewModel(osVariable);
                }

                case ISensorVariable<System.DateTime?> time:
                {
                    // Time and time-span variables get the same view model types here as in the
                    // writable path.
                    return new TimeItemViewModel(time, new TimeDisplayFormatHandler());
                }

                case ISensorVariable<System.TimeSpan?> timespan:
                {
                    return new TimeSpanItemViewModel(timespan, new TimeSpanDisplayFormatHandler());
                }
            }

            return new UnknownItemViewModel();
        }

        private static ValueViewModel CreateWritableViewModel(ISensorVariable variable,
                                                              ScalingHandler scalingHandler, string displayFormat)
        {
            switch (variable)
            {
                case ISensorVariable<bool?> boolVariable:
                {
                    // Booleans always get BooleanViewModel; unlike the numeric and string cases,
                    // single values do not switch them to a combo box.
                    return new BooleanViewModel(boolVariable, CreateBooleanDisplayFormatHandler(displayFormat));
                }

                case ISensorVariable<string> sVariable:
                {
                    // A string item with any single values is edited by picking from them instead
                    // of free text.
                    if (sVariable.Item.GetSingleValues().Any())
                    {
                        return new StringComboBoxViewModel(sVariable);
                    }

                    return new StringItemViewModel(sVariable);
                }

                case ISensorVariable<byte[]> osVariable:
                {
                    return new OctetStringItemViewModel(osVariable);
                }

                case ISensorVariable<System.DateTime?> time:
                {
                    return new TimeItemViewModel(time, new TimeDisplayFormatHandler());
                }

                case ISensorVariable<System.TimeSpan?> timeSpan:
                {
                    return new TimeSpanItemViewModel(timeSpan, new TimeSpanDisplayFormatHandler());
                }

                case ISensorVariable<long?> iVariable:
                {
                    // Items with single values get a combo box, and scaling and the display format
                    // are not passed on in that case. Only free-entry editors receive format
                    // handlers.
                    if (iVariable.Item.GetSingleValues().Any())
                    {
                        return new IntegerComboBoxViewModel(iVariable);
                    }

                    return new IntegerItemViewModel(iVariable,
                        CreateIntegerDisplayFormatHandler(scalingHandler, displayFormat, variable.Item.BitLength));
                }

                case ISensorVariable<ulong?> uiVariable:
                {
                    if (uiVariable.Item.GetSingleValues().Any())
                    {
                        return new UIntegerComboBoxViewModel(uiVariable);
                    }

                    return new UIntegerItemViewModel(uiVariable,
                        CreateUIntegerDisplayFormatHandler(scalingHandler, displayFormat, variable.Item.BitLength));
                }

                case ISensorVariable<float?> fVariable:
                {
                    if (fVariable.Item.GetSingleValues().Any())
                    {
                        return new FloatComboBoxViewModel(fVariable);
                    }

                    return new FloatItemViewModel(fVariable,
                        CreateFloatDisplayFormatHandler(scalingHandler, displayFormat));
                }
            }

            return new UnknownItemViewModel();
        }

        private static IBooleanDisplayFormatHandler CreateBooleanDisplayFormatHandler(string displayFormat)
        {
            // Any format containing "DEC", in any case, shows booleans as numbers. Null or other
            // formats show them as text.
            if (displayFormat != null && displayFormat.ToUpperInvariant().Contains("DEC"))
            {
                return new BooleanNumberDisplayFormatHandler();
            }

            return new BooleanTextDisplayFormatHandler();
        }

        private static IIntegerDisplayFormatHandler CreateIntegerDisplayFormatHandler(ScalingHandler scalingHandler,
                                                                                      string displayFormat,
                                                                                      int bitLength)
        {
            if (displayFormat != null)
            {
                // The checks run in the order DEC, BIN, HEX, case-insensitively, so a format
                // containing both "dec" and "hex" is treated as decimal. Binary and hex handlers
                // take the bit length and no scaling.
                if (displayFormat.ToUpperInvariant().Contains("DEC"))
                {
                    return new IntegerDecDisplayFormatHandler(scalingHandler,
                        GetDecimalsFromDisplayFormat(displayFormat));
                }

                if (displayFormat.ToUpperInvariant().Contains("BIN"))
                {
                    return new IntegerBinDisplayFormatHandler(bitLength);
                }

                if (displayFormat.ToUpperInvariant().Contains("HEX"))
                {
                    return new IntegerHexDisplayFormatHandler(bitLength);
                }
            }

            // A null format, or one naming none of the three, gives an unscaled-format decimal
            // handler that still uses scaling, with no fixed decimals.
            return new IntegerDecDisplayFormatHandler(scalingHandler, null);
        }

        private static IUIntegerDisplayFormatHandler CreateUIntegerDisplayFormatHandler(ScalingHandler scalingHandler,
            string displayFormat,
            int bitLength)
        {
            if (displayFormat != null)
            {
                if (displayFormat.ToUpperInvariant().Contains("DEC"))
                {
                    return new UIntegerDecDisplayFormatHandler(scalingHandler,
                        GetDecimalsFromDisplayFormat(displayFormat));
                }

                if (displayFormat.ToUpperInvariant().Contains("BIN"))
                {
                    return new UIntegerBinDisplayFormatHandler(bitLength);
                }

                if (displayFormat.ToUpperInvariant().Contains("HEX"))
                {
                    return new UIntegerHexDisplayFormatHandler(bitLength);
                }
            }

            return new UIntegerDecDisplayFormatHandler(scalingHandler, null);
        }

        private static IFloatDisplayFormatHandler CreateFloatDisplayFormatHandler(ScalingHandler scalingHandler,
            string displayFormat)
        {
            // Floats only have a decimal form. The format only matters for its decimals count, and
            // scaling is passed on either way.
            if (displayFormat != null && displayFormat.ToUpperInvariant().Contains("DEC"))
            {
                return new FloatDecDisplayFormatHandler(scalingHandler,
                    GetDecimalsFromDisplayFormat(displayFormat));
            }

            return new FloatDecDisplayFormatHandler(scalingHandler, null);
        }

        private static int? GetDecimalsFromDisplayFormat(string displayFormat)
        {
            // The decimals count is the integer after the last dot, and only when "dec." followed
            // by a digit appears, ignoring case. For example, "Dec.2" gives 2 and "dec.10" gives
            // 10. "Dec" or "Dec.x" gives null, and "Dec.2a" gives null because the parse fails.
            if (Regex.IsMatch(displayFormat, @"dec\.\d", RegexOptions.IgnoreCase) &&
                int.TryParse(displayFormat.Substring(displayFormat.LastIndexOf(".") + 1), out int decimals))
            {
                return decimals;
            }

            return null;
        }
    }
}
