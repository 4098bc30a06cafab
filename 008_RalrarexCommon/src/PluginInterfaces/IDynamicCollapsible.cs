/*
 * Holds a settable callback that takes a collapsed flag.
 */
using System;

namespace Ralrarex.Common.PluginInterfaces
{
    public interface IDynamicCollapsible
    {
        Action<bool> SetCollapsedState { get; set; }
    }
}
