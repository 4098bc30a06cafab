/*
 * Disposable service contract exposing connection history items in a string-keyed dictionary, a
 * lookup by key, and a HistoryChanged event.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;

namespace Ralrarex.Common.Services.ConnectionHistory
{
    public interface IConnectionHistoryService : IDisposable
    {
        event EventHandler<ConnectionHistoryChangedEventArgs> HistoryChanged;

        Dictionary<string, ConnectionHistoryItem> ConnectionHistoryItems { get; }

        ConnectionHistoryItem GetHistoryItem(string key);
    }
}
