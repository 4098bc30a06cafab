using System;

namespace Ralrarex.Visuals.SensorPlugin.Docs.Attributes;

/// <summary>
/// Names the pane of the page a document is shown in.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DocumentPaneAttribute : Attribute
{
    public DocumentPaneAttribute(ContentArea contentArea)
    {
        ContentArea = contentArea;
    }

    public ContentArea ContentArea { get; }
}
