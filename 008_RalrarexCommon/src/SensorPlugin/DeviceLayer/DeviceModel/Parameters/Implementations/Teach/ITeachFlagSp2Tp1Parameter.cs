namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Teach flag of teach point 1 of switch point 2.
/// </summary>
public interface ITeachFlagSp2Tp1Parameter : ITeachFlagParameter
{
}
