using System;

namespace Ralrarex.Common.Devices.Can;

public class CanFrameReceivedEventArgs : EventArgs
{
    public CanFrameReceivedEventArgs(CanFrame canFrame)
    {
        CanFrame = canFrame;
    }

    public CanFrame CanFrame { get; }
}

/// <summary>
/// Raised when the adapter reports a frame of this channel's own as sent.
/// </summary>
public class CanFrameSentEventArgs : EventArgs
{
    public CanFrameSentEventArgs(CanFrame canFrame)
    {
        CanFrame = canFrame;
    }

    public CanFrame CanFrame { get; }
}
