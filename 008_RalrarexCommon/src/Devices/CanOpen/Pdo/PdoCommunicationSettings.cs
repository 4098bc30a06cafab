namespace Ralrarex.Common.Devices.CanOpen.Pdo;

/// <summary>
/// The communication parameters of one TX PDO as read from the device, and which of them the
/// device lets be written.
/// </summary>
public class PdoCommunicationSettings
{
    public bool Valid { get; set; }

    public ushort CanId { get; set; }

    public PdoTransmissionType TransmissionType { get; set; }

    public ulong EventTimer { get; set; }

    public bool CobIdIsWritable { get; set; }

    public bool TransmissionTypeIsWritable { get; set; }

    public bool EventTimerIsWritable { get; set; }

    /// <summary>
    /// Synchronous transmission types (CiA 301: 0 to 240 and 252) wait for SYNC.
    /// </summary>
    public bool IsTriggeredBySync() => TransmissionType <= PdoTransmissionType.Synchronous240thSync || TransmissionType == PdoTransmissionType.SynchronousRTRonly;

    /// <summary>
    /// A copy to edit, so the settings read from the device stay as they were.
    /// </summary>
    public PdoCommunicationSettings Clone()
    {
        return (PdoCommunicationSettings)MemberwiseClone();
    }
}
