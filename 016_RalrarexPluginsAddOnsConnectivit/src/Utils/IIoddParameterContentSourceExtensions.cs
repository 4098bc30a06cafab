/*
 * Describes parameter content sources: whether the value type is read-only, and a display label
 * for the data item behind the source's table item.
 */
using System;
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class IIoddParameterContentSourceExtensions
    {
        public static bool IsReadOnly(this IParameterContentSource source)
        {
            // True when ValueType is IReadOnlyIoddParameter itself or implements it.
            return source.ValueType == typeof(IReadOnlyIoddParameter)
                   || source.ValueType.GetInterfaces().Contains(typeof(IReadOnlyIoddParameter));
        }

        public static string GetValueTypeDisplayName(this IParameterContentSource source)
        {
            // A table item that is not an IParameterViewModel gives null and falls through to
            // "UNKNOWN". The first item type in the list below that matches wins.
            switch (((IHaveDataItem)(source.TableItem as IParameterViewModel))?.Item)
            {
                case BooleanItem _:
                    return "Boolean";
                case FloatItem _:
                    return "Float";
                case IntegerItem _:
                    return "Integer";
                case UIntegerItem _:
                    return "UInteger";
                case StringItem _:
                    return "String";
                default:
                    return "UNKNOWN";
            }
        }
    }
}
