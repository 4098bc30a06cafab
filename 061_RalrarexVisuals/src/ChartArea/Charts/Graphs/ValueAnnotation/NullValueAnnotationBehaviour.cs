namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;

/// <summary>
/// For graphs that show no value annotation: every call does nothing.
/// </summary>
public class NullValueAnnotationBehaviour : IValueAnnotationBehaviour
{
    public void DisposeValueAnnotation()
    {
    }

    public void Enable()
    {
    }

    public void Disable()
    {
    }
}
