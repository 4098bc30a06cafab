/*
 * Declares a long-valued teach-state parameter with seven boolean queries, one per state: point
 * one, point two or both succeeded, waiting for command, busy, error and idle.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

public interface ITeachStateParameter : ILongParameter
{
    bool Sp1SucceededStateIsActive();
    bool Sp2SucceededStateIsActive();
    bool Sp1Sp2SucceededStateIsActive();
    bool WaitForCommandStateIsActive();
    bool BusyStateIsActive();
    bool ErrorStateIsActive();
    bool IdleStateIsActive();
}
