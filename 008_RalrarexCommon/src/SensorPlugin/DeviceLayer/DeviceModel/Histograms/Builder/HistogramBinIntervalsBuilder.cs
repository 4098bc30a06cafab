using Autofac;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

/// <summary>
/// Builds the bin intervals T from its variable, first sub-index and number of sub-variables, as
/// <see cref="HistogramParameterSetBuilder{T}"/> builds a histogram's bins.
/// </summary>
public class HistogramBinIntervalsBuilder<T> : IHistogramBinIntervalsBuilder where T : IHistogramBinIntervals
{
    public string VariableId { get; set; }

    public int FirstSubIndex { get; set; }

    public int NumberOfSubVariables { get; set; }

    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public IHistogramBinIntervals Build(IComponentContext componentContext)
    {
        var built = (IHistogramBinIntervals)Activator.CreateInstance(typeof(T), VariableId, FirstSubIndex, NumberOfSubVariables);
        built.Title = Title;
        built.TitleToolTip = TitleToolTip;
        return built;
    }

    public bool IsBuilderOf<TProperty>() where TProperty : IHistogramBinIntervals => typeof(TProperty).IsAssignableFrom(typeof(T));
}
