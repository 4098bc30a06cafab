namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;

/// <summary>
/// Teach point offset of switching signal channel 2.
/// </summary>
public interface ISsc2TeachPointOffsetParameter : ITeachPointOffsetParameter
{
}
