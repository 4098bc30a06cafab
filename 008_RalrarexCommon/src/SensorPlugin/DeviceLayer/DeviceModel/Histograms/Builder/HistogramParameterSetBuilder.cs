using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

/// <summary>
/// Builds a histogram parameter set of type T from its variable, first bin, number of bins (0: every
/// sub-index from the first bin on) and update cycle, and hands it its reset command once the
/// commands are built. T takes the variable id, first bin, number of bins and cycle in its
/// constructor.
/// </summary>
public class HistogramParameterSetBuilder<T> : IHistogramParameterSetBuilder where T : IHistogramParameterSet
{
    private IHistogramParameterSet _built;
    private Type _resetDataCommandType;

    public event EventHandler<UnitChangedEventArgs> UnitChanged;

    public string Id { get; set; }

    public int SubIndexOfFirstBin { get; set; }

    public int NumberOfBins { get; set; }

    public int CyclicUpdateTimeMs { get; set; }

    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public Unit Unit { get; set; }

    public IHistogramParameterSet Build(IComponentContext componentContext)
    {
        _built = (IHistogramParameterSet)Activator.CreateInstance(typeof(T), Id, SubIndexOfFirstBin, NumberOfBins, CyclicUpdateTimeMs);
        _built.Title = Title;
        _built.TitleToolTip = TitleToolTip;
        _built.Unit = Unit;
        return _built;
    }

    public bool IsBuilderOf<TProperty>() where TProperty : IHistogramParameterSet => typeof(TProperty).IsAssignableFrom(typeof(T));

    public void SetResetDataCommandType<TResetDataCommandType>() where TResetDataCommandType : IDeviceCommand =>
        _resetDataCommandType = typeof(TResetDataCommandType);

    public Type GetResetDataCommandType() => _resetDataCommandType;

    public void SetResetDataCommandAfterBuild(ICommandContainer commandContainer)
    {
        if (_built == null || _resetDataCommandType == null)
        {
            return;
        }

        var getCommand = typeof(ICommandContainer).GetMethod(nameof(ICommandContainer.GetCommand))!.MakeGenericMethod(_resetDataCommandType);
        _built.ResetDataCommand = (IDeviceCommand)getCommand.Invoke(commandContainer, null);
    }
}
