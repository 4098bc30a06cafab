using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Handle to one cyclic update of the sync engine; stopping it hands its id back to the engine.
    /// </summary>
    public class UpdateToken : IUpdateToken
    {
        private readonly Action<int> _stop;

        public UpdateToken(int id, TimeSpan cycleTime, Action<int> stop)
        {
            Id = id;
            CycleTime = cycleTime;
            _stop = stop;
        }

        public int Id { get; }
        public TimeSpan CycleTime { get; }

        public void StopCyclicUpdate() => _stop(Id);
    }
}
