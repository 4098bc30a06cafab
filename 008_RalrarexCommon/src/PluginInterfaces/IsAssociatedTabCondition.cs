/*
 * Wraps a predicate so a tab's association test can be passed around as an object;
 * IsAssociatedWith just calls that predicate.
 */
using Ralrarex.Common.Interfaces;
using System;

namespace Ralrarex.Common.PluginInterfaces
{
    public class IsAssociatedTabCondition
    {
        private readonly Func<ITabItem, bool> _func;

        public IsAssociatedTabCondition(Func<ITabItem, bool> func)
        {
            _func = func;
        }

        public bool IsAssociatedWith(ITabItem item) => _func.Invoke(item);
    }
}
