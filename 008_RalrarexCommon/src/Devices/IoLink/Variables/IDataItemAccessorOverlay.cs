/*
 * Accessor that applies only to items IsOverlayFor accepts, and states its read and write support.
 */
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables;

public interface IDataItemAccessorOverlay : IDataItemAccessor
{
    bool CanRead { get; }
    bool CanWrite { get; }
    bool IsOverlayFor(DataItemBase dataItem);
}
