/*
 * Creates single SDO read or write operations addressed by CAN channel, node id, object index and
 * subindex.
 */
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

public interface ISdoOperationFactory
{
    ISdoReadOperation CreateReadOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex);
    ISdoWriteOperation CreateWriteOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex, byte[] value);
}
