using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// One IO-Link event of a device as its master reported it, with the time it was received.
    /// </summary>
    public class Event
    {
        public Event(EventMode mode, EventInstance instance, EventType type, int code, DateTime timeStamp)
        {
            Mode = mode;
            Instance = instance;
            Type = type;
            Code = code;
            TimeStamp = timeStamp;
        }

        public EventMode Mode { get; }

        public EventInstance Instance { get; }

        public EventType Type { get; }

        public int Code { get; }

        public DateTime TimeStamp { get; }
    }
}
