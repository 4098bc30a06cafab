namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The two-point teach of set point 1 of the UF300 models, as for the other models.
    /// </summary>
    public class UF300TwoPointTeachAddition : TwoPointTeachAddition
    {
    }
}
