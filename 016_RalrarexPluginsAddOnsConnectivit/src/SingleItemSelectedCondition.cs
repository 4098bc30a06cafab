/*
 * Acts as a XAML markup command condition that passes only when a SelectionChangedEventArgs adds
 * exactly one item. A null AddedItems or any other argument type yields false, and ProvideValue
 * returns the instance itself.
 */
using System;
using System.Windows.Controls;
using System.Windows.Markup;
using Ralrarex.Visuals.Ex;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard
{
    public class SingleItemSelectedCondition : MarkupExtension, ICommandExecutionCondition
    {
        public bool Evaluate(object parameter)
        {
            return parameter is SelectionChangedEventArgs res &&
                res.AddedItems?.Count == 1;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
