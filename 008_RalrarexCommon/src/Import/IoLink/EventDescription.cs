namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// What a description file says about one event code: its severity, name and text.
/// </summary>
public class EventDescription
{
    public EventDescription(ushort code, EventSeverity severity, string name, string text)
    {
        Code = code;
        Severity = severity;
        Name = name;
        Text = text;
    }

    public ushort Code { get; }
    public EventSeverity Severity { get; }
    public string Name { get; }
    public string Text { get; }
}
