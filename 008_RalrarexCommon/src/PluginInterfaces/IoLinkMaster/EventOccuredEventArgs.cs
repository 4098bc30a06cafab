using System;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.PluginInterfaces.IoLinkMaster
{
    /// <summary>
    /// Carries one device event a master reported.
    /// </summary>
    public class EventOccuredEventArgs : EventArgs
    {
        public EventOccuredEventArgs(Event @event)
        {
            Event = @event;
        }

        public Event Event { get; }
    }
}
