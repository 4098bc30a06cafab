using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// A CANopen emergency (EMCY) frame decoded: error code (bytes 0-1, little endian), error register
/// (byte 2) and the manufacturer-specific bytes 3-7.
/// </summary>
public class EmcyMessage : ICanOpenEvent
{
    public EmcyMessage(int nodeId, Sample<CanFrame> sample)
    {
        var data = sample.Value.Data;
        // A frame taken from the channel, with no node given, names its node by its identifier
        // (80h + node ID in the predefined connection set).
        NodeId = nodeId != 0 ? nodeId : (int)(sample.Value.Id & 0x7F);
        TimeStamp = sample.AcquisitionTime;
        CanFrames = new[] { sample.Value };
        ErrorCodeValue = (ushort)(data[0] | data[1] << 8);
        ErrorRegister = data[2];
        ManufacturerSpecificErrorCode = data.Skip(3).Take(5).ToArray();
    }

    public int NodeId { get; }

    public DateTime TimeStamp { get; }

    public IEnumerable<CanFrame> CanFrames { get; }

    public ushort ErrorCodeValue { get; }

    /// <summary>
    /// Null when the code is not one of the listed ones.
    /// </summary>
    public EmcyErrorCode? ErrorCode => Enum.IsDefined(typeof(EmcyErrorCode), ErrorCodeValue) ? (EmcyErrorCode)ErrorCodeValue : null;

    /// <summary>
    /// The class is the high byte of the code; null when it is not one of the listed ones.
    /// </summary>
    public EmcyErrorCodeClass? ErrorCodeClass => Enum.IsDefined(typeof(EmcyErrorCodeClass), (byte)(ErrorCodeValue >> 8)) ? (EmcyErrorCodeClass)(ErrorCodeValue >> 8) : null;

    public byte ErrorRegister { get; }

    public byte[] ManufacturerSpecificErrorCode { get; }
}

public class EmcyReceivedEventArgs : EventArgs
{
    public EmcyReceivedEventArgs(EmcyMessage emcyMessage)
    {
        EmcyMessage = emcyMessage;
    }

    public EmcyMessage EmcyMessage { get; }
}
