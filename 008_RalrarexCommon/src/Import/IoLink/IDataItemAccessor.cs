namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Reads and writes the values of data items, typed per item kind.
/// </summary>
public interface IDataItemAccessor : IDataItemReader, IDataItemWriter
{
}
