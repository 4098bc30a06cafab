/*
 * Abstract chart-node base for axes whose explicit IRenderable.Render forwards to an internal
 * abstract Render that each subclass implements.
 */
using LanneRen.WinForms.Charting.NET8.Internal;
using ElvaRo.RenderingEngine;
using ElvaRo.WinForms.Charting;

namespace LanneRen.WinForms.Charting.NET8.LanneRen.Axis;

internal abstract class AxisBase : ChartNodeBase, IRenderable
{
    internal abstract void Render(IRenderingEngine renderingEngine);
    /// <summary>
    /// Chains to the two-argument constructor with no parent and no UI settings.
    /// </summary>
    internal AxisBase() : this(null, null)
    {
    }
    internal AxisBase(IChartNode parent, IUiSettings uiSettings) : base(parent, uiSettings)
    {
    }
    void IRenderable.Render(IRenderingEngine renderingEngine)
    {
        Render(renderingEngine);
    }
}
