namespace Ralrarex.Common.J1939.Protocol;

/// <summary>
/// Thrown when the J1939 stack of a channel is used before the channel went online.
/// </summary>
public class ProtocolNotInitializedException : Exception
{
    public ProtocolNotInitializedException(string message) : base(message)
    {
    }
}
