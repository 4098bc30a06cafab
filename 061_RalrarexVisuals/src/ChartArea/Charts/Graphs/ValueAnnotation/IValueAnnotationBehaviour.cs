/*
 * Base annotation behaviour that can be enabled, disabled and disposed.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;

public interface IValueAnnotationBehaviour
{
    void DisposeValueAnnotation();

    void Enable();

    void Disable();
}
