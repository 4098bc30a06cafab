namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;

/// <summary>
/// Starts the dynamic teach of both switch points.
/// </summary>
public interface IDynamicTeachSp1Sp2StartCommand : IDynamicTeachStartCommand
{
}
