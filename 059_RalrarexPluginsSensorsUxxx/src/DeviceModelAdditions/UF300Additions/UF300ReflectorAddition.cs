namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The reflector parameters and teach commands of the UF300 models; the position is scaled
    /// like the other distances (0.001, millimetres, as UF300DeviceModelBase and DistanceAddition).
    /// </summary>
    public class UF300ReflectorAddition : ReflectorAddition
    {
        public UF300ReflectorAddition() : base(new DistanceAddition())
        {
        }
    }
}
