/*
 * Formats Request, Response and NetMessage as one log line. The line holds the source and target
 * addresses in uppercase hex with at least two digits, followed by the data's hex string. For
 * example, source 0x1 prints 01, while 0x1FC prints 1FC because X2 only sets a minimum width.
 */
using Lorsavo.Common.Logging.Communication;
using Lorsavo.Sdl.SdlClientLibrary.Network.Uart;
using Lorsavo.Sdl.SdlClientLibrary.Uds;

namespace Lorsavo.Sdl.SdlClientLibrary.Logging;

public static class LoggingHelpers
{
    public static string ToLogMessage(this Request request)
    {
        return $"src: {request.SourceAddress.ToString("X2")} dst: {request.TargetAddress.ToString("X2")}  {request.Data.ToHexString()}";
    }

    public static string ToLogMessage(this Response response)
    {
        return $"src: {response.SourceAddress.ToString("X2")} dst: {response.TargetAddress.ToString("X2")}  {response.Data.ToHexString()}";
    }

    public static string ToLogMessage(this NetMessage message)
    {
        return $"src: {message.SourceAddress.ToString("X2")} dst: {message.TargetAddress.ToString("X2")}  {message.Data.ToHexString()}";
    }
}
