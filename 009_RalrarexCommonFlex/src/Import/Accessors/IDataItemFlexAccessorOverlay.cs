/*
 * Defines an accessor that serves only the data items IsOverlayFor accepts, and states whether it
 * can read and write.
 */
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Import.Accessors
{
    public interface IDataItemFlexAccessorOverlay : IFlexAccessor
    {
        bool CanRead { get; }
        bool CanWrite { get; }

        bool IsOverlayFor(IDataItem dataItem);
    }
}
