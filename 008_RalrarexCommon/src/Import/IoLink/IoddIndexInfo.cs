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

    public Iodd Iodd { get; }
    public int DeviceId => Iodd.DeviceId;
    public string DeviceName => Iodd.DeviceName;
}
