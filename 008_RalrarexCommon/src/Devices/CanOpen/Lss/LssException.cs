namespace Ralrarex.Common.Devices.CanOpen.Lss;

using System;
using System.Reflection;
using Ralrarex.Common.Attributes;
using Ralrarex.Common.Utils;

/// <summary>
/// An LSS exchange with a device failed.
/// </summary>
public class LssException : Exception
{
    public LssException(string message) : base(message)
    {
    }

    public LssException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

/// <summary>
/// The device answered an LSS request with an error code of TErrorCode; the message is the enum's
/// base message and the code's description, followed by the device's specific error where the code
/// is marked for it.
/// </summary>
public class LssException<TErrorCode> : LssException where TErrorCode : Enum
{
    public LssException(byte errorCode, byte specificError) : base(CreateMessage(errorCode, specificError))
    {
        ErrorCode = (TErrorCode)Enum.ToObject(typeof(TErrorCode), errorCode);
    }

    public TErrorCode ErrorCode { get; }

    private static string CreateMessage(byte errorCode, byte specificError)
    {
        var code = (Enum)Enum.ToObject(typeof(TErrorCode), errorCode);
        var message = $"{typeof(TErrorCode).GetCustomAttribute<ErrorBaseMessageAttribute>()?.BaseMessage}: {code.GetDescription()}";
        var appendSpecError = typeof(TErrorCode).GetField(code.ToString())?.GetCustomAttribute<AppendSpecErrorAttribute>() != null;
        return appendSpecError ? $"{message} (0x{specificError:X2})" : message;
    }
}
