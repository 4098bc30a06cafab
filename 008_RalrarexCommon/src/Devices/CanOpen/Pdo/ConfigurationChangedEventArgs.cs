using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// Tells which settings or mappings of the TX PDOs have been changed.
/// </summary>
public class ConfigurationChangedEventArgs : EventArgs
{
    public ConfigurationChangedEventArgs(ICollection<TxPdoConfigItem> changedConfigItems)
    {
        ChangedConfigItems = changedConfigItems;
    }

    public ICollection<TxPdoConfigItem> ChangedConfigItems { get; }
}
