using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A sensor that announces when a write has changed other variables, so they are read again.
    /// </summary>
    public interface ITriggerVariableRefresh
    {
        event EventHandler<VariableRefreshTriggeredEventArgs> VariablesRefreshTriggered;
    }
}
