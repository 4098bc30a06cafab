/*
 * Reports emergency messages through an event and keeps both the currently active messages and a
 * history.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

public interface IEmcyService : IDisposable
{
    event EventHandler<EmcyReceivedEventArgs> EmcyReceived;

    IEnumerable<EmcyMessage> GetActiveEmcyMessages();

    IEnumerable<EmcyMessage> GetEmcyHistory();
}
