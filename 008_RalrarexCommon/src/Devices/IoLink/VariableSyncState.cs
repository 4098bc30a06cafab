/*
 * Holds the polling bookkeeping for one variable: its error count, last update time and the update
 * tokens attached to it. The polling interval is the shortest cycle time among attached tokens;
 * with no tokens polling is inactive. CheckIfUpdateRequired combines these into a due decision
 * that slows polling after 3 errors and stops it after 10.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;

namespace Ralrarex.Common.Devices.IoLink
{
    public class VariableSyncState
    {
        public const int ErrorCountBeforePollingReduce = 3;
        public const int ErrorCountBeforePollingStop = 10;
        /// <summary>
        /// TimeSpan.Zero marks "no tokens"; UpdateActive compares against it.
        /// </summary>
        private readonly TimeSpan _updateInactiveFrequency = TimeSpan.Zero;
        private readonly IList<IUpdateToken> _updateTokens = new List<IUpdateToken>();

        public VariableSyncState()
        {
            UpdateTokens = new ReadOnlyCollection<IUpdateToken>(_updateTokens);

            SetUpdateFrequencyToFastestRate();
        }

        public int ErrorCount { get; set; }

        public DateTime LastUpdate { get; set; }

        public TimeSpan UpdateFrequency { get; private set; }

        public IReadOnlyCollection<IUpdateToken> UpdateTokens { get; }

        public bool UpdateActive => UpdateFrequency != _updateInactiveFrequency;

        public bool CheckIfUpdateRequired(DateTime now)
        {
            // Stops unforced polling only; forced reads in the engine bypass this check.
            if (ErrorCount >= ErrorCountBeforePollingStop)
            {
                return false;
            }

            if (ErrorCount >= ErrorCountBeforePollingReduce)
            {
                // With 3 to 9 errors, polling drops to once a minute, and only while at least one
                // token is attached.
                return UpdateActive && now.Subtract(LastUpdate) >= TimeSpan.FromMinutes(1);
            }

            // A never-read variable is always due; otherwise it needs tokens and at least the
            // fastest cycle time elapsed, e.g. tokens of 500 ms and 2 s make it due 500 ms after
            // the last read.
            return LastUpdate == DateTime.MinValue || UpdateActive && now.Subtract(LastUpdate) >= UpdateFrequency;
        }

        public void AddUpdateToken(IUpdateToken updateToken)
        {
            _updateTokens.Add(updateToken);

            SetUpdateFrequencyToFastestRate();
        }

        public void RemoveUpdateToken(int tokenId)
        {
            // All tokens with the id are copied to an array first, because UpdateTokens wraps the
            // list being removed from.
            UpdateTokens
                .Where(t => t.Id == tokenId)
                .ToArray()
                .Apply(x => _updateTokens.Remove(x));
            SetUpdateFrequencyToFastestRate();
        }

        private void SetUpdateFrequencyToFastestRate()
        {
            if (UpdateTokens.Any())
            {
                UpdateFrequency = UpdateTokens.Select(f => f.CycleTime).Min();
            }
            else
            {
                UpdateFrequency = _updateInactiveFrequency;
            }
        }
    }
}
