using Color = System.Windows.Media.Color;

/// <summary>
/// These conversions copy fields one by one between the rendering and charting types, so changes to
/// one type are not reflected in the other.
/// </summary>
internal static class RenderingTypeExtensions
{
    /// <summary>
    /// Casts <see cref="ElvaRo.RenderingDefinitions.PointFloat"/> to <see cref="ElvaRo.WPF.ChartingMVVM.PointFloat"/>.
    /// </summary>
    internal static ElvaRo.WPF.ChartingMVVM.PointFloat ToCharting(this ElvaRo.RenderingDefinitions.PointFloat source)
    {
        return new ElvaRo.WPF.ChartingMVVM.PointFloat(source.X, source.Y);
    }

    /// <summary>
    /// Casts <see cref="ElvaRo.WPF.ChartingMVVM.PointFloat"/> to <see cref="ElvaRo.RenderingDefinitions.PointFloat"/>.
    /// </summary>
    internal static ElvaRo.RenderingDefinitions.PointFloat ToRendering(this ElvaRo.WPF.ChartingMVVM.PointFloat source)
    {
        return new ElvaRo.RenderingDefinitions.PointFloat(source.X, source.Y);
    }

    /// <summary>
    /// Casts <see cref="ElvaRo.RenderingDefinitions.PointInt"/> to <see cref="ElvaRo.WPF.ChartingMVVM.PointInt"/>.
    /// </summary>
    internal static ElvaRo.WPF.ChartingMVVM.PointInt ToCharting(this ElvaRo.RenderingDefinitions.PointInt source)
    {
        return new ElvaRo.WPF.ChartingMVVM.PointInt(source.X, source.Y);
    }

    /// <summary>
    /// Casts <see cref="ElvaRo.RenderingDefinitions.SizeInt"/> to <see cref="ElvaRo.WPF.ChartingMVVM.SizeInt"/>.
    /// </summary>
    internal static ElvaRo.WPF.ChartingMVVM.SizeInt ToCharting(this ElvaRo.RenderingDefinitions.SizeInt source)
    {
        return new ElvaRo.WPF.ChartingMVVM.SizeInt(source.Width, source.Height);
    }

    /// <summary>
    /// Casts <see cref="fxown"/> to <see cref="ElvaRo.WPF.ChartingMVVM.BorderType"/>.
    /// </summary>
    /// <param name="source">Border Type structure</param>
    internal static ElvaRo.WPF.ChartingMVVM.BorderType ToCharting(this fxown source)
    {
        // This is a plain numeric cast, so it relies on both enums sharing the same underlying
        // values. A value that has no named member in the target enum passes through unchanged and
        // is not rejected.
        return (ElvaRo.WPF.ChartingMVVM.BorderType)source;
    }

    /// <summary>
    /// Casts array of <see cref="ElvaRo.RenderingDefinitions.PointFloat"/> to array of <see cref="ElvaRo.WPF.ChartingMVVM.PointFloat"/>.
    /// </summary>
    internal static ElvaRo.WPF.ChartingMVVM.PointFloat[] ToCharting(this ElvaRo.RenderingDefinitions.PointFloat[] source)
    {
        // The result has the same length as the source and keeps the same order. An empty array
        // gives an empty array, and a null array throws.
        ElvaRo.WPF.ChartingMVVM.PointFloat[] result = new ElvaRo.WPF.ChartingMVVM.PointFloat[source.Length];

        for (int i = 0; i < source.Length; i++)
        {
            // Each element is rebuilt rather than copied in bulk, because the source and result
            // are distinct types.
            result[i] = new ElvaRo.WPF.ChartingMVVM.PointFloat(source[i].X, source[i].Y);
        }

        return result;
    }

    /// <summary>
    /// Casts 32-bit signed integer to <see cref="Color"/> structure.
    /// </summary>
    /// <param name="source">32-bit signed integer that represent <see cref="Color"/> structure.</param>
    internal static System.Windows.Media.Color ToColor(this int source)
    {
        // FromArgb(int) reads the value as packed ARGB with alpha in the top byte, so a negative
        // int is valid input. For example, -16776961 (0xFF0000FF) gives opaque blue, and 0 gives
        // fully transparent black.
        System.Drawing.Color drawingColor = System.Drawing.Color.FromArgb(source);
        // The drawing colour is only an intermediate step. The helper produces the WPF colour that
        // callers receive.
        var color = ElvaRo.WPF.ChartingMVVM.ExtensionsClass.ToWpfColor(drawingColor);
        return color;
    }
}
