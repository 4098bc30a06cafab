namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// The quality value, threshold and quality bit of the UF300 models, as for the other models.
    /// </summary>
    public class UF300QualityAddition : QualityAddition
    {
    }
}
