/*
 * State parameter reporting teach progress: Sp1, Sp2 or both succeeded, waiting for a command,
 * busy, error or idle.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching
{
    public interface ITeachStateParameter : IStateParameter
{
    bool Sp1SucceededStateIsActive();

    bool Sp2SucceededStateIsActive();

    bool Sp1Sp2SucceededStateIsActive();

    bool WaitForCommandStateIsActive();

    bool BusyStateIsActive();

    bool ErrorStateIsActive();

    bool IdleStateIsActive();
}
}
