/*
 * Contract for a disposable service that exposes SRDO handlers and raises indications through one
 * event.
 */
using System;
using System.Collections.Generic;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

public interface ISrdoService : IDisposable
{
    event EventHandler<SrdoIndicationEventArgs> SrdoReceived;
    IEnumerable<SrdoHandler> Srdos { get; }
}
