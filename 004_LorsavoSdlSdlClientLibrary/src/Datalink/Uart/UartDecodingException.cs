namespace Lorsavo.Sdl.SdlClientLibrary.Datalink.Uart;

/// <summary>
/// A received UART frame that cannot be decoded (bad escape, no EOF, too short, CRC error).
/// </summary>
public class UartDecodingException : Exception
{
    public UartDecodingException(string message) : base(message)
    {
    }
}
