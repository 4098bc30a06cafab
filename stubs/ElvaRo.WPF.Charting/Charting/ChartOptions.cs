// Stands in for the ElvaRo WPF charting library's chart and render options (not served by any
// registry here). They are kept; the stand-in renders nothing.
namespace ElvaRo.WPF.Charting
{
    public class ChartOptions
    {
        public bool FallbackWpfImagePresentation { get; set; }

        public MessageSeverity ChartMessageMinimumLevel { get; set; }
    }

    public class ChartRenderOptions
    {
        public int AntiAliasLevel { get; set; }

        public FontsRenderingQuality FontsQuality { get; set; }

        public RendererDeviceType DeviceType { get; set; }
    }
}
