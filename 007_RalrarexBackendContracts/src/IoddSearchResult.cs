/*
 * Result of an IODD search: a total count kept apart from the devices returned, both fixed at
 * construction.
 */
using System.Collections.Generic;

namespace Ralrarex.Backend.Contracts
{
    public class IoddSearchResult
    {
        /// <summary>
        /// TotalCount is not derived from foundDevices, so the two can differ, and the sequence
        /// reference is stored as passed.
        /// </summary>
        public IoddSearchResult(int totalCount, IEnumerable<IoddDevice> foundDevices)
        {
            TotalCount = totalCount;
            FoundDevices = foundDevices;
        }

        public int TotalCount { get; }

        public IEnumerable<IoddDevice> FoundDevices { get; }
    }
}
