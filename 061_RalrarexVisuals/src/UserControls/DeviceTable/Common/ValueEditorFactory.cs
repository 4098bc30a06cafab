/*
 * Builds the value editor view model for one sensor variable in the device table.
 * CreateScalingHandler turns a menu item's scaling metadata into a ScalingHandler, which callers
 * then pass to Create along with an access level and any display formats. Create first decides
 * between a writable and a read-only view model from the access level, then switches on the
 * variable's value type. Numeric and boolean cases get their display format handlers from one
 * shared handler factory, and the numeric ones receive the scaling handler.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public class ValueEditorFactory : IValueEditorFactory
    {
        /// <summary>
        /// One handler factory per editor factory, reused for every view model this instance
        /// creates.
        /// </summary>
        private readonly IDisplayFormatHandlerFactory _displayFormatHandlerFactory = new DisplayFormatHandlerFactory();

        /// <summary>
        /// Returns null when the menu item carries no scaling metadata; Create passes whatever it
        /// gets, null included, to the numeric display format handlers.
        /// </summary>
        public ScalingHandler CreateScalingHandler(IMenuItem menuItem)
        {
            Scaling scaling = menuItem.GetMetaDataValue<ScalingMetaData, Scaling>();

            if (scaling == null)
            {
                return null;
            }

            return new ScalingHandler(scaling.Gradient, scaling.Offset);
        }

        /// <summary>
        /// A null variable yields a NoValueEditorViewModel placeholder rather than null, so callers
        /// always get a view model; displayFormats may be empty because it is a params array.
        /// </summary>
        public ValueViewModel Create(ISensorVariable variable, ScalingHandler scalingHandler, Access access, params DisplayFormat[] displayFormats)
        {
            if (variable == null)
            {
                return new NoValueEditorViewModel();
            }

            return CheckIfVariableIsWritable(variable, access) ? CreateWritableViewModel(variable, scalingHandler, displayFormats) : CreateReadonlyViewModel(variable, scalingHandler, displayFormats);
        }

        /// <summary>
        /// Each case matches the variable's closed generic interface, and the first match wins; a
        /// value type matching no case falls through to UnknownItemViewModel. Integer and unsigned
        /// integer handlers also receive the item's bit length, while the date and time-span view
        /// models get fresh handlers and ignore scaling and display formats.
        /// </summary>
        private ValueViewModel CreateReadonlyViewModel(ISensorVariable variable, ScalingHandler scalingHandler, IEnumerable<DisplayFormat> displayFormats)
        {
            switch (variable)
            {
                case ISensorVariable<bool?> boolVariable:
                    return new BooleanReadonlyViewModel(boolVariable, _displayFormatHandlerFactory.CreateForBoolean(displayFormats));
                case ISensorVariable<long?> longVariable:
                    return new IntegerReadonlyItemViewModel(longVariable, _displayFormatHandlerFactory.CreateForInteger(scalingHandler, displayFormats, variable.Item.BitLength));
                case ISensorVariable<ulong?> ulongVariable:
                    return new UIntegerReadonlyItemViewModel(ulongVariable, _displayFormatHandlerFactory.CreateForUInteger(scalingHandler, displayFormats, variable.Item.BitLength));
                case ISensorVariable<float?> singleVariable:
                    return new FloatReadonlyItemViewModel(singleVariable, _displayFormatHandlerFactory.CreateForFloat(scalingHandler, displayFormats));
                case ISensorVariable<string> stringVariable:
                    return new StringReadonlyItemViewModel(stringVariable);
                case ISensorVariable<byte[]> byteArrayVariable:
                    return new OctetStringReadonlyItemViewModel(byteArrayVariable);
                case ISensorVariable<System.DateTime?> dateTimeVariable:
                    return new TimeItemViewModel(dateTimeVariable, new Editors.DisplayFormat.TimeDisplayFormatHandler());
                case ISensorVariable<System.TimeSpan?> timeSpanVariable:
                    return new TimeSpanItemViewModel(timeSpanVariable, new Editors.DisplayFormat.TimeSpanDisplayFormatHandler());
                default:
                    return new UnknownItemViewModel();
            }
        }

        /// <summary>
        /// Date and time-span variables get the same view models as in the read-only path. For
        /// string, integer, unsigned integer and float variables, the editor kind depends on
        /// GetSingleValues: an item that returns any single values gets a combo box view model, and
        /// one that returns none gets a free-entry view model. For example, a long variable whose
        /// item lists two single values becomes an IntegerComboBoxViewModel.
        /// </summary>
        private ValueViewModel CreateWritableViewModel(ISensorVariable variable, ScalingHandler scalingHandler, IEnumerable<DisplayFormat> displayFormats)
        {
            switch (variable)
            {
                case ISensorVariable<bool?> boolVariable:
                    return new BooleanViewModel(boolVariable, _displayFormatHandlerFactory.CreateForBoolean(displayFormats));
                case ISensorVariable<string> stringVariable:
                    return stringVariable.Item.GetSingleValues().Any() ? new StringComboBoxViewModel(stringVariable) : new StringItemViewModel(stringVariable);
                case ISensorVariable<byte[]> byteArrayVariable:
                    return new OctetStringItemViewModel(byteArrayVariable);
                case ISensorVariable<System.DateTime?> dateTimeVariable:
                    return new TimeItemViewModel(dateTimeVariable, new Editors.DisplayFormat.TimeDisplayFormatHandler());
                case ISensorVariable<System.TimeSpan?> timeSpanVariable:
                    return new TimeSpanItemViewModel(timeSpanVariable, new Editors.DisplayFormat.TimeSpanDisplayFormatHandler());
                case ISensorVariable<long?> longVariable:
                {
                    // The handler is built before the editor kind is chosen, so both kinds format
                    // and scale values the same way.
                    var longDisplayFormatHandler = _displayFormatHandlerFactory.CreateForInteger(scalingHandler, displayFormats, variable.Item.BitLength);
                    return longVariable.Item.GetSingleValues().Any() ? new IntegerComboBoxViewModel(longVariable, longDisplayFormatHandler) : new IntegerItemViewModel(longVariable, longDisplayFormatHandler);
                }
                case ISensorVariable<ulong?> ulongVariable:
                {
                    var ulongDisplayFormatHandler = _displayFormatHandlerFactory.CreateForUInteger(scalingHandler, displayFormats, variable.Item.BitLength);
                    return ulongVariable.Item.GetSingleValues().Any() ? new UIntegerComboBoxViewModel(ulongVariable, ulongDisplayFormatHandler) : new UIntegerItemViewModel(ulongVariable, ulongDisplayFormatHandler);
                }
                case ISensorVariable<float?> singleVariable:
                {
                    var floatDisplayFormatHandler = _displayFormatHandlerFactory.CreateForFloat(scalingHandler, displayFormats);
                    return singleVariable.Item.GetSingleValues().Any() ? new FloatComboBoxViewModel(singleVariable, floatDisplayFormatHandler) : new FloatItemViewModel(singleVariable, floatDisplayFormatHandler);
                }
                default:
                    return new UnknownItemViewModel();
            }
        }

        /// <summary>
        /// ReadWrite and WriteOnly count as writable, and Unknown defers to the item's own
        /// IsWritable flag. Every other Access value leaves the initial false, which selects the
        /// read-only path.
        /// </summary>
        private static bool CheckIfVariableIsWritable(ISensorVariable variable, Access access)
        {
            bool result = false;

            switch (access)
            {
                case Access.ReadWrite:
                    result = true;
                    break;
                case Access.WriteOnly:
                    result = true;
                    break;
                case Access.Unknown:
                    result = variable.Item.IsWritable;
                    break;
            }

            return result;
        }
    }
}
