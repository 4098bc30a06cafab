/*
 * Builds metadata entries for a data item from the vendor id, device id and group name.
 */
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    public interface IMetaDataBuilder
    {
        IEnumerable<IMetaData> CreateMetaData(
            int vendorId, int deviceId, string groupName, DataItemBase item);
    }
}
