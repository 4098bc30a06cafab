using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Gives an IO-Link sensor's process data signal the data item it carries, by which the device
    /// menus and the parameter tables show the signal as a variable.
    /// </summary>
    public class MetaDataBuilder : IMetaDataBuilder
    {
        public IEnumerable<IMetaData> CreateMetaData(int vendorId, int deviceId, string groupName, DataItemBase item)
        {
            return new IMetaData[] { new DataItemMetaData(item) };
        }
    }
}
