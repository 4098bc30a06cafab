/*
 * Wraps a payload of any type with an optional list of Link entries; Links stays null when none
 * are given.
 */
using System.Collections.Generic;

namespace Ralrarex.Backend.Contracts
{
    public class LorsavoMedia<T>
    {
        public LorsavoMedia(T payload, List<Link> links = null)
        {
            Payload = payload;
            Links = links;
        }

        public T Payload { get; set; }
        public List<Link> Links { get; set; }
    }
}
