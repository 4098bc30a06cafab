namespace Ralrarex.Visuals.SensorPlugin.Docs.Attributes;

/// <summary>
/// The panes of a device page: the page's tabbed documents and the tabs nested in one of them.
/// </summary>
public enum ContentArea
{
    TabbedDocPane,
    NestedTabbedDocPane
}
