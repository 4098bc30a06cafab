using System;
using System.Windows;
using System.Windows.Media;

namespace Ralrarex.Visuals.LanneRens.ChartSignalHandler;

/// <summary>
/// Forwards every call to delegates from the owner, so the colour and visibility state live outside
/// this class.
/// </summary>
public class ChartSignalHandler : IChartSignalHandler
{
    private readonly Func<string, Brush> _colorResolver;
    private readonly Func<string, bool> _visibilityResolver;
    private readonly Action<string, bool> _visibilitySetter;

    /// <summary>
    ///     Initializes a new instance of the <see cref="ChartSignalHandler" /> class,
    ///     managing color resolution, visibility control, and visibility setting for chart signals.
    /// </summary>
    public ChartSignalHandler(Func<string, Brush> colorResolver, Func<string, bool> visibilityResolver,
        Action<string, bool> visibilitySetter)
    {
        // The delegates are not checked here; a null delegate only fails when its method is
        // called.
        _colorResolver = colorResolver;
        _visibilityResolver = visibilityResolver;
        _visibilitySetter = visibilitySetter;
    }

    /// <inheritdoc />
    public void SetObjectVisibility(string signalId, bool visible)
    {
        _visibilitySetter(signalId, visible);
    }

    /// <inheritdoc />
    public bool GetObjectVisibility(string signalId)
    {
        return _visibilityResolver(signalId);
    }

    /// <inheritdoc />
    public Brush GetSignalColor(string signalId)
    {
        return _colorResolver(signalId);
    }
}
