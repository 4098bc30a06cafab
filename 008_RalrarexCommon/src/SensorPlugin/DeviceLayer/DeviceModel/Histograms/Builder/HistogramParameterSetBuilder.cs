using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder;

/// <summary>
/// Builds a histogram set of type TBuilderOf (a <see cref="HistogramParameterSet"/> taking the
/// variable id, the sub-index of its first bin and the number of bins) and links its reset command
/// once the model's commands are built.
/// </summary>
public class HistogramParameterSetBuilder<TBuilderOf> : IHistogramParameterSetBuilder where TBuilderOf : IHistogramParameterSet
{
    private Type _resetDataCommandType;
    private Func<ICommandContainer, IDeviceCommand> _getResetDataCommand;
    private IHistogramParameterSet _builtParameterSet;

    public event EventHandler<UnitChangedEventArgs> UnitChanged;

    public string Id { get; set; }

    public int SubIndexOfFirstBin { get; set; }

    public int NumberOfBins { get; set; }

    public int CyclicUpdateTimeMs { get; set; }

    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public Unit Unit { get; set; } = Unit.None;

    public IHistogramParameterSet Build(IComponentContext componentContext)
    {
        _builtParameterSet = (IHistogramParameterSet)Activator.CreateInstance(typeof(TBuilderOf), Id, SubIndexOfFirstBin, NumberOfBins);
        _builtParameterSet.Title = Title;
        _builtParameterSet.TitleToolTip = TitleToolTip;
        _builtParameterSet.Unit = Unit;
        if (_builtParameterSet is HistogramParameterCollection collection)
        {
            collection.CyclicUpdateTimeMs = (ulong)Math.Max(0, CyclicUpdateTimeMs);
        }

        return _builtParameterSet;
    }

    public bool IsBuilderOf<T>() where T : IHistogramParameterSet => typeof(T) == typeof(TBuilderOf);

    public void SetResetDataCommandType<TResetDataCommandType>() where TResetDataCommandType : IDeviceCommand
    {
        _resetDataCommandType = typeof(TResetDataCommandType);
        _getResetDataCommand = commandContainer => commandContainer.GetCommand<TResetDataCommandType>();
    }

    public Type GetResetDataCommandType() => _resetDataCommandType;

    /// <summary>
    /// A reset command the model did not attach leaves the histogram without one.
    /// </summary>
    public void SetResetDataCommandAfterBuild(ICommandContainer commandContainer)
    {
        if (_builtParameterSet != null && _getResetDataCommand != null)
        {
            _builtParameterSet.ResetDataCommand = _getResetDataCommand(commandContainer);
        }
    }
}
