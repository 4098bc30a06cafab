// Stands in for the enumerations of the ElvaRo WPF charting library (not served by any registry
// here) that the chart code names, with the members it names. The stand-in draws nothing, so a
// value is only kept.
namespace ElvaRo.WPF.Charting
{
    public enum GradientFill { Solid }

    public enum GradientFillPoint { Solid }

    public enum LinePattern { Solid, Dot }

    public enum LineAntialias { Normal, Lines }

    public enum Alignment { Center, Far }

    public enum Highlight { None }

    public enum RectFillStyle { ColorOnly, Bitmap }

    public enum BitmapFillLayout { Stretch }

    public enum FontsRenderingQuality { High, Highest, HighestQuality, ForceClearType }

    public enum RendererDeviceType { Auto, AutoPreferD11, SoftwareOnlyD11, SoftwareForced }

    public enum UserInteractiveDeviceButtonAction { None, NoAction, RectangleZoom, ZoomToRectangle }

    public enum AxisWheelAction { None }

    public enum RightToLeftZoomActionXY { DoNothing, NoAction, ZoomOut, ZoomToFit }

    public enum XAxisScrollMode { None, Scrolling }

    public enum AxisValueType { Number, Integer, Time }

    public enum ScaleType { Linear, Logarithmic }

    public enum BarsGrouping { ByLocation, Stack, Layer, Overlapped }

    public enum BarsOrientation { Horizontal }

    public enum BarsTitleHorizontalAlign { Right }

    public enum CursorStyle { PointTracking, Topmost }

    public enum CoordinateSystem { AxisValues, ScreenCoordinates, RelativeCoordinatesToTarget }

    public enum AnnotationXYSizing { Automatic, ScreenCoordinates }

    public enum AnnotationStyle { Rectangle, Label }

    public enum AnnotationTargetCoordinates { ScreenCoordinates }

    public enum SeriesMarkerPointShape { RightTriangle }

    public enum Shape { TriangleRight }

    public enum ColorTheme { Light }

    public enum SampleFormat { SingleFloat }

    public enum MessageSeverity { Error }

    public enum TextShadowStyle { None }

    public enum OrderChangeAction { MoveToTop }

    public enum AxisBinding { Left, Bottom }

    public enum CustomTickStyle { Default, MajorTick }

    /// <summary>
    /// Whether a series could tell its value at an X value: NoPoints and OutOfRange are the
    /// stand-in's answers when it could not.
    /// </summary>
    public enum LineSeriesSolveStatus { OK, NoPoints, OutOfRange }

    public enum YAxesLayout { Stacked }

    public enum XAxisAutoPlacement { BothSidesAvailable }

    public enum YAxisAutoPlacement { LeftAndRight, UsingMaximumSampleValues }

    public enum YAxisTitleAlignmentHorizontal { YaxisTop }
}
