/// <summary>
/// Pairs a numeric value with a list of layer image data that can be reversed in place.
/// </summary>
internal class LayerImageGroup
{
    public double Value { get; set; }

    public System.Collections.Generic.List<ElvaRo.WPF.ChartingMVVM.LayerImageData> Layers { get; set; }

    /// <summary>
    /// Capacity only presizes the list, which starts empty and can grow beyond it.
    /// </summary>
    public LayerImageGroup(int capacity = 10)
    {
        Layers = new System.Collections.Generic.List<ElvaRo.WPF.ChartingMVVM.LayerImageData>(capacity);
    }

    internal void ReverseLayers()
    {
        Layers.Reverse();
    }
}
