// Stands in for the ElvaRo WPF charting library's layer image data (not served by any registry
// here), which the layer image lists of parts 067 and 068 hold. The stand-in draws no layers, so
// it carries no members.
namespace ElvaRo.WPF.Charting.Views
{
    public class LayerImageData
    {
    }
}

namespace ElvaRo.WPF.ChartingMVVM
{
    public class LayerImageData
    {
    }
}
