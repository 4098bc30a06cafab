namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// One row of a sensor's data snapshot, written to a CSV file by the save-and-restore page: a
/// readable variable with the value just read from the device.
/// </summary>
public class SnapshotParameterInfo
{
    public int Index { get; set; }
    public string Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Null when the device did not answer the read.
    /// </summary>
    public object Value { get; set; }
}
