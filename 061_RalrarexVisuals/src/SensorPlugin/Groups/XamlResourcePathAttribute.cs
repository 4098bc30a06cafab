namespace Ralrarex.Visuals.SensorPlugin.Groups;

/// <summary>
/// Names the XAML view a group view model shares with others (plugin 033's output groups name one
/// settings and one start-up view for outputs A, B and S). The path is kept as written; no view
/// locator reads it, so the group shows in the generic group view.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class XamlResourcePathAttribute(string path) : Attribute
{
    public string Path { get; } = path;
}
