namespace Ralrarex.Common.Import.CanOpen;

/// <summary>
/// Reads and writes device configuration files (DCF), which have the form of a description file.
/// </summary>
public interface IDcfParser : IDeviceDescriptionParser
{
}
