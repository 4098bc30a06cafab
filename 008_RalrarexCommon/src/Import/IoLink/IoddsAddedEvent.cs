using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Published by the IODD manager when it has installed several IODDs at once.
    /// </summary>
    public class IoddsAddedEvent
    {
        public IoddsAddedEvent(IReadOnlyList<Iodd> iodds)
        {
            Iodds = iodds;
        }

        public IReadOnlyList<Iodd> Iodds { get; }
    }
}
