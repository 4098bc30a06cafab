namespace Ralrarex.Common.Devices.Variables;

public static class SensorVariableSyncEx
{
    /// <summary>
    /// Only variables the device lets us read are synced automatically; write-only ones are not.
    /// </summary>
    public static bool IsAutoSync(this ISensorVariable variable)
    {
        return variable.IsReadable;
    }
}
