namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// One row of a sensor's data snapshot, written to a CSV file by the save-and-restore page. No
/// caller reads its members yet.
/// </summary>
public class SnapshotParameterInfo
{
}
