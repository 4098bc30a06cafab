namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// What IIdentifyCanOpenDevice found out about a device: the compatibility ID and the version it
/// identified, and the tag that tells models of one vendor and product apart (null: none).
/// </summary>
public class IdentificationResult
{
    public IdentificationResult(string compatibilityId, string version, CanOpenDeviceTag? tag = null)
    {
        CompatibilityId = compatibilityId;
        Version = version;
        Tag = tag;
    }

    public string CompatibilityId { get; }

    public string Version { get; }

    public CanOpenDeviceTag? Tag { get; }
}
