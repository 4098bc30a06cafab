/*
 * Device events: current ones are returned as a sequence, and an EventsOccured event carries
 * EventOccuredEventArgs.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    public interface ISupportEvents
    {
        event EventHandler<EventOccuredEventArgs> EventsOccured;
        IEnumerable<Event> GetEvents();
    }
}
