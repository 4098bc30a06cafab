/*
 * Abstract chart part whose interface renderer setter forwards to an internal abstract method that
 * concrete subclasses implement.
 */
namespace ElvaRo.WPF.Charting
{
  internal abstract class PartOfChart : LCSpace, IPartOfChart
  {
    /// <inheritdoc/>
    internal PartOfChart() : this(null, null)
    {
    }
    /// <inheritdoc/>
    internal PartOfChart(IChartNode parent, IUiSettings uiSettings) : base(parent, uiSettings)
    {
    }
    /// <summary>
    /// Explicit implementation, so the setter is reachable only through IPartOfChart references.
    /// </summary>
    void IPartOfChart.SetObjectRenderer(RenderingEngine.IRenderingEngine renderer)
    {
      this.SetObjectRenderer(renderer);
    }
    /// <inheritdoc/>
    internal abstract void SetObjectRenderer(RenderingEngine.IRenderingEngine renderer);
  }
}
