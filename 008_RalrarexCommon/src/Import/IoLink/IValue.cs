namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Marks a typed value that IReader and IWriter move between a data item and the device.
/// </summary>
public interface IValue
{
}
