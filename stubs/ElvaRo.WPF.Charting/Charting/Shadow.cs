// Stands in for the ElvaRo WPF charting library's shadow settings (not served by any registry
// here).
namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// The shadow drawn under a chart object.
    /// </summary>
    public class Shadow
    {
        public bool Visible { get; set; } = true;

        public TextShadowStyle Style { get; set; }
    }
}
