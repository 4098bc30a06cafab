namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// What IIdentifyCanOpenDevice found out about a device; no caller reads members of it yet.
/// </summary>
public class IdentificationResult
{
}
