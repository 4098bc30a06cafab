/*
 * A sub-entry of an object: same shape, plus its parent and sub-index.
 */
namespace Ralrarex.Common.Import.CanOpen;

public interface IEdsSubObject : IEdsObject
{
    IEdsObject Parent { get; }
    int SubIndex { get; }
}
