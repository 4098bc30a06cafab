using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Devices.CanOpen.Sdo;

/// <summary>
/// The device aborted an SDO transfer; the message is the abort code's description.
/// </summary>
public class SdoAbortException : Exception
{
    public SdoAbortException(SdoAbortCode abortCode)
        : base(abortCode.GetDescription())
    {
        AbortCode = abortCode;
    }

    public SdoAbortCode AbortCode { get; }
}
