namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// The configuration of one SRDO: the COB-IDs of its normal and its inverted frame.
/// </summary>
public class SrdoConfiguration
{
    public uint CobId1 { get; set; }

    public uint CobId2 { get; set; }
}
