/*
 * Handle for a cyclic update with an id and a cycle time, which the holder can stop.
 */
using System;

namespace Ralrarex.Common.Devices.IoLink;

public interface IUpdateToken
{
    int Id { get; }
    TimeSpan CycleTime { get; }
    void StopCyclicUpdate();
}
