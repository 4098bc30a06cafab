using System.Collections.Generic;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
/// The number format each scale type takes when an axis config leaves it at
/// <see cref="NumberFormat.Default"/>.
/// </summary>
public class ScaleTypeDefaultDescriptor
{
    private readonly Dictionary<ScaleType, NumberFormat> _defaultFormats = new();

    public void AddDefinitionFor(ScaleType scaleType, NumberFormat numberFormat)
    {
        _defaultFormats[scaleType] = numberFormat;
    }

    /// <summary>
    /// Default for a scale type that has no definition.
    /// </summary>
    public NumberFormat GetDefaultFormatFor(ScaleType scaleType)
    {
        return _defaultFormats.TryGetValue(scaleType, out var numberFormat) ? numberFormat : NumberFormat.Default;
    }
}
