namespace Ralrarex.Common.Protocols.Dcp;

/// <summary>
/// A device that answered a DCP search.
/// </summary>
public class DcpResult
{
}
