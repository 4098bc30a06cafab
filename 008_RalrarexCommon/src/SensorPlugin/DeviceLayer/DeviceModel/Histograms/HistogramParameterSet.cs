using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

/// <summary>
/// A histogram of a device model: the bins of <see cref="HistogramParameterCollection"/> with the
/// title, unit and reset command its chart shows. The sets in Implementations derive from it.
/// </summary>
public class HistogramParameterSet : HistogramParameterCollection, IHistogramParameterSet
{
    private Unit _unit;

    public HistogramParameterSet(string variableId, int subIndexOfFirstBin, int numberOfBins)
        : base(variableId, subIndexOfFirstBin, numberOfBins)
    {
    }

    public event EventHandler<UnitChangedEventArgs> UnitChanged;

    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public IDeviceCommand ResetDataCommand { get; set; }

    public Unit Unit
    {
        get => _unit;
        set
        {
            if (_unit != value)
            {
                _unit = value;
                UnitChanged?.Invoke(this, new UnitChangedEventArgs(value));
            }
        }
    }

    int IHistogramParameterSet.CyclicUpdateTimeMs => (int)CyclicUpdateTimeMs;
}
