/*
 * Declares an event raised when a parameter configuration changes, carrying the new configuration.
 */
using System;
using Ralrarex.Plugins.AddOns.IoddExplorer.Events;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public interface IParameterConfigSource
    {
        event EventHandler<ParameterConfigChangedEventArgs>? ParameterConfigChanged;
    }
}
