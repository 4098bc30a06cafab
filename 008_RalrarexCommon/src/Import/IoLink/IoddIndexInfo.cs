namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// One indexed description file of a device.
/// </summary>
public class IoddIndexInfo
{
    public IoddIndexInfo(Iodd iodd)
    {
        Iodd = iodd;
    }

    /// <summary>
    /// Set by the views that look the IODD up again for an entry that holds none.
    /// </summary>
    public Iodd Iodd { get; set; }
    public int DeviceId => Iodd.DeviceId;
    public string DeviceName => Iodd.DeviceName;
}
