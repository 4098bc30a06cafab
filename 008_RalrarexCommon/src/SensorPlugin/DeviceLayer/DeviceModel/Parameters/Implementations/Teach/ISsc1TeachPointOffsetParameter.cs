namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Teach point offset of switching signal channel 1.
/// </summary>
public interface ISsc1TeachPointOffsetParameter : ITeachPointOffsetParameter
{
}
