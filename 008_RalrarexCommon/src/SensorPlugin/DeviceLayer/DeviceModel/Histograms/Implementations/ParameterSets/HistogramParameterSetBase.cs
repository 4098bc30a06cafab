/*
 * Collects histogram bins from sub-indices of one device variable and reads each as an unsigned
 * count. AssignDevice gathers and subscribes to the bins. The sync engine must then be set before
 * StartRefreshTrigger reads them once and starts one cyclic update per bin. Each Value change
 * raises ValuesChanged with all counts. UnAssignDevice stops the cyclic updates before releasing
 * the bins, and Dispose does the same before dropping the engine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.ParameterSets;

/// <summary>
/// A histogram whose bins are sub-indices of one device variable, each read as an unsigned count:
/// NumberOfBins sub-indices from SubIndexOfFirstBin on, or, with no number given, every sub-index
/// the variable has from there on.
/// </summary>
public abstract class HistogramParameterSetBase : IHistogramParameterSet
{
    private readonly string _variableId;
    private readonly int _subIndexOfFirstBin;
    private readonly int _numberOfBins;
    /// <summary>
    /// Kept in sub-index order, the order of every count list handed out.
    /// </summary>
    private readonly List<ISensorVariable> _bins = new();
    /// <summary>
    /// One token per bin from StartCyclicUpdate, kept so each cyclic update can be stopped.
    /// </summary>
    private readonly List<IUpdateToken> _updateTokens = new();
    private IVariableSyncEngine _syncEngine;
    private Unit _unit;

    protected HistogramParameterSetBase(string variableId, int subIndexOfFirstBin, int numberOfBins, int cyclicUpdateTimeMs)
    {
        _variableId = variableId;
        _subIndexOfFirstBin = subIndexOfFirstBin;
        _numberOfBins = numberOfBins;
        // The cycle is fixed at construction; 0 means no cyclic updates.
        CyclicUpdateTimeMs = cyclicUpdateTimeMs;
    }

    public event EventHandler<ValueChangedEventArgs<IEnumerable<ulong>>> ValuesChanged;

    public event EventHandler<UnitChangedEventArgs> UnitChanged;

    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public int CyclicUpdateTimeMs { get; }

    public IDeviceCommand ResetDataCommand { get; set; }

    public bool IsDeviceAssigned { get; private set; }

    public Unit Unit
    {
        get => _unit;
        // Raises UnitChanged on every set, even when the unit does not change.
        set
        {
            _unit = value;
            UnitChanged?.Invoke(this, new UnitChangedEventArgs(value));
        }
    }

    /// <summary>
    /// Builds a new list of counts on each call.
    /// </summary>
    public IEnumerable<ulong> GetBinValues() => _bins.Select(ReadCount).ToList();

    public int GetNumberOfBins() => _bins.Count;

    public void AssignDevice(ISensor sensor)
    {
        // Also stops any running refresh. After reassigning, StartRefreshTrigger must be called
        // again.
        UnAssignDevice();
        if (sensor == null)
        {
            return;
        }

        // With a count, takes first to first plus count minus one: 5 with 20 gives 5 to 24. With
        // 0, it runs until the lookup fails or repeats.
        for (var subIndex = _subIndexOfFirstBin; _numberOfBins == 0 || subIndex < _subIndexOfFirstBin + _numberOfBins; subIndex++)
        {
            // A variable whose sub-indices are no variables of their own answers itself again.
            var bin = sensor.GetVariable<ISensorVariable>(_variableId, subIndex);
            if (bin == null || _bins.Contains(bin))
            {
                // Only an open count that has found at least one bin ends quietly; any other miss
                // throws and leaves IsDeviceAssigned false.
                if (_numberOfBins == 0 && _bins.Count > 0)
                {
                    break;
                }

                throw new InvalidDeviceModelException($"Variable [{_variableId}:{subIndex}] not found.");
            }

            bin.PropertyChanged += Bin_PropertyChanged;
            _bins.Add(bin);
        }

        IsDeviceAssigned = true;
    }

    public void UnAssignDevice()
    {
        // Stops the updates while the tokens still match the held bins.
        StopRefreshTrigger();
        _bins.ForEach(bin => bin.PropertyChanged -= Bin_PropertyChanged);
        _bins.Clear();
        IsDeviceAssigned = false;
    }

    public void SetSyncEngine(IVariableSyncEngine syncEngine) => _syncEngine = syncEngine;

    /// <summary>
    /// Rereads each bin once through the engine; it does nothing without one.
    /// </summary>
    public void ForceUpdate() => _bins.ForEach(bin => _syncEngine?.ForceUpdate(bin));

    /// <summary>
    /// Reads every bin now and then every CyclicUpdateTimeMs (when it is not zero) until stopped.
    /// </summary>
    public void StartRefreshTrigger()
    {
        // Stopping first keeps a second start from doubling the tokens.
        StopRefreshTrigger();
        ForceUpdate();
        // Without an engine or with a cycle of 0, only the one-time read happens.
        if (_syncEngine != null && CyclicUpdateTimeMs != 0)
        {
            // Covers only the bins held now, so this must follow AssignDevice.
            _updateTokens.AddRange(_bins.Select(bin => _syncEngine.StartCyclicUpdate(bin, TimeSpan.FromMilliseconds(CyclicUpdateTimeMs))));
        }
    }

    public void StopRefreshTrigger()
    {
        // Clearing the list makes a second stop do nothing.
        _updateTokens.ForEach(token => _syncEngine?.StopCyclicUpdate(token));
        _updateTokens.Clear();
    }

    public void Dispose()
    {
        // Unassigns while the engine is still set, so cyclic updates can still be stopped.
        UnAssignDevice();
        _syncEngine = null;
    }

    /// <summary>
    /// Null reads as 0, and so does a variable type not listed. A negative signed count clamps to
    /// 0, so -3 gives 0.
    /// </summary>
    private static ulong ReadCount(ISensorVariable bin) => bin switch
    {
        ISensorVariable<ulong?> unsigned => unsigned.Value.GetValueOrDefault(),
        ISensorVariable<long?> signed => (ulong)Math.Max(0, signed.Value.GetValueOrDefault()),
        _ => 0
    };

    private void Bin_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Reacts to Value only and sends the counts of every bin.
        if (e.PropertyName == nameof(ISensorVariable<ulong?>.Value))
        {
            ValuesChanged?.Invoke(this, new ValueChangedEventArgs<IEnumerable<ulong>>(GetBinValues()));
        }
    }
}
