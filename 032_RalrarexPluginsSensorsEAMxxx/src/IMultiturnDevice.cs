namespace Ralrarex.Plugins.Sensors.EAMxxx;

/// <summary>
/// Marks the models of multiturn encoders: they count whole revolutions and give an absolute
/// position.
/// </summary>
public interface IMultiturnDevice
{
}
