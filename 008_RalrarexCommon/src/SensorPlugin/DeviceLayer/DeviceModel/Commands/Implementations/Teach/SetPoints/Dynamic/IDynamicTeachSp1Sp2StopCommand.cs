namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;

/// <summary>
/// Stops the dynamic teach of both switch points.
/// </summary>
public interface IDynamicTeachSp1Sp2StopCommand : IDynamicTeachStopCommand
{
}
