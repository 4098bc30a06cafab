namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.UF300Additions
{
    /// <summary>
    /// Which beam range parameter a UF300BeamRangeAddition adds.
    /// </summary>
    public enum BeamRangeAdditionType
    {
        SonicCone,
        AmplificationReceiver
    }
}
