namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Teach flag of teach point 2 of switch point 2.
/// </summary>
public interface ITeachFlagSp2Tp2Parameter : ITeachFlagParameter
{
}
