namespace Ralrarex.Common.IoLink.JsonIntegration;

/// <summary>
/// Raw event fields as read from the master, before the master API decodes them: the mode (0 single
/// shot, 1 appears, 2 disappears), the type as its EventSeverity number, the instance and the
/// event code.
/// </summary>
public class IoLinkEvent
{
    public IoLinkEvent(byte mode, byte type, byte instance, int code)
    {
        Mode = mode;
        Type = type;
        Instance = instance;
        Code = code;
    }

    public byte Mode { get; }
    public byte Type { get; }
    public byte Instance { get; }
    public int Code { get; }
}
