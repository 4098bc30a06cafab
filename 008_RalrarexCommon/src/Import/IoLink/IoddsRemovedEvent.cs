using System.Collections.Generic;

namespace Ralrarex.Common.Import.IoLink
{
    /// <summary>
    /// Published by the IODD manager when it has removed several installed IODDs at once.
    /// </summary>
    public class IoddsRemovedEvent
    {
        public IoddsRemovedEvent(IReadOnlyList<Iodd> iodds)
        {
            Iodds = iodds;
        }

        public IReadOnlyList<Iodd> Iodds { get; }
    }
}
