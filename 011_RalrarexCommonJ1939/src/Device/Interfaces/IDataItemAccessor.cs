using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.J1939.Device.Interfaces;

/// <summary>
/// Moves the raw bytes of a data item to and from the device.
/// </summary>
public interface IDataItemAccessor
{
    void WriteVariable(IDataItem item, byte[] data);

    byte[] ReadVariable(IDataItem item);
}
