/*
 * Event arguments with no data beyond EventArgs, so handlers learn only that the event fired.
 */
using System;

namespace Ralrarex.Common.Services.ConnectionHistory;

public class ConnectionHistoryChangedEventArgs : EventArgs
{ }
