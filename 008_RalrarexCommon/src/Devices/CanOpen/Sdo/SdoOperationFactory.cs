using System;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

/// <summary>
/// Makes the SDO transfers with a node; a transfer fails when a response does not come within the
/// timeout.
/// </summary>
public class SdoOperationFactory : ISdoOperationFactory
{
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(1);

    public ISdoReadOperation CreateReadOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex)
    {
        return new SdoReadOperation(canChannel, nodeId, index, subIndex, Timeout);
    }

    public ISdoWriteOperation CreateWriteOperation(ICanChannel canChannel, byte nodeId, ushort index, byte subIndex, byte[] value)
    {
        return new SdoWriteOperation(canChannel, nodeId, index, subIndex, value, Timeout);
    }
}
