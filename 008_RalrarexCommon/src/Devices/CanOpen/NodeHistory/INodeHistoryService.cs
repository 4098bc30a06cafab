/*
 * Exposes the node history items and raises HistoryChanged when they change. It is disposable.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Services.ConnectionHistory;

namespace Ralrarex.Common.Devices.CanOpen.NodeHistory;

public interface INodeHistoryService : IDisposable
{
    event EventHandler<ConnectionHistoryChangedEventArgs> HistoryChanged;

    IEnumerable<NodeHistoryItem> HistoryItems { get; }
}
