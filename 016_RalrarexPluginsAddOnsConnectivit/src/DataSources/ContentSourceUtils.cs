/*
 * Finds the Boolean-typed children of the first active child of a root source that is a parameter
 * source whose table item is a PDI item.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    public class ContentSourceUtils
    {
        public static IEnumerable<ITileContentSource> FindBooleanSignals(ITileContentSource rootContentSource)
        {
            var pdiSource = rootContentSource
                ?.Children.FirstOrDefault(c => c.IsActive &&
                                               c is IParameterContentSource p && p.TableItem.IsPdiItem());

            // A null root or no matching child gives an empty sequence, not null; the type test
            // compares only the value type's short name.
            return pdiSource == null
                ? Enumerable.Empty<ITileContentSource>()
                : pdiSource.Children.Where(c => c.ValueType.Name == "Boolean");
        }
    }
}
