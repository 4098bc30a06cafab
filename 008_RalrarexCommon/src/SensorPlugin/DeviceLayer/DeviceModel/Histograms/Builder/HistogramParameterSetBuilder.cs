using System;
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Builder
{
    /// <summary>
    /// Builds a histogram parameter set of type TBuilderOf with the record, bins, refresh interval,
    /// title and unit given, and hands it its reset command once the commands are built.
    /// </summary>
    public class HistogramParameterSetBuilder<TBuilderOf> : IHistogramParameterSetBuilder
        where TBuilderOf : HistogramParameterSet, new()
    {
        private TBuilderOf _builtParameterSet;
        private Type _resetDataCommandType;
        private Unit _unit;

        public event EventHandler<UnitChangedEventArgs> UnitChanged;

        public string Id { get; set; }

        public int SubIndexOfFirstBin { get; set; }

        public int NumberOfBins { get; set; }

        public int CyclicUpdateTimeMs { get; set; }

        public string Title { get; set; }

        public string TitleToolTip { get; set; }

        public Unit Unit
        {
            get => _unit;
            set
            {
                _unit = value;
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(value));
            }
        }

        public IHistogramParameterSet Build(IComponentContext componentContext)
        {
            _builtParameterSet = new TBuilderOf
            {
                Id = Id,
                SubIndexOfFirstBin = SubIndexOfFirstBin,
                NumberOfBins = NumberOfBins,
                CyclicUpdateTimeMs = CyclicUpdateTimeMs,
                Title = Title,
                TitleToolTip = TitleToolTip,
                Unit = Unit
            };
            return _builtParameterSet;
        }

        public bool IsBuilderOf<T>() where T : IHistogramParameterSet => typeof(T).IsAssignableFrom(typeof(TBuilderOf));

        public void SetResetDataCommandType<TResetDataCommandType>() where TResetDataCommandType : IDeviceCommand
        {
            _resetDataCommandType = typeof(TResetDataCommandType);
        }

        public Type GetResetDataCommandType() => _resetDataCommandType;

        public void SetResetDataCommandAfterBuild(ICommandContainer commandContainer)
        {
            if (_builtParameterSet == null || _resetDataCommandType == null)
            {
                return;
            }

            var getCommand = typeof(ICommandContainer).GetMethod(nameof(ICommandContainer.GetCommand))!.MakeGenericMethod(_resetDataCommandType);
            _builtParameterSet.ResetDataCommand = (IDeviceCommand)getCommand.Invoke(commandContainer, null);
        }
    }
}
