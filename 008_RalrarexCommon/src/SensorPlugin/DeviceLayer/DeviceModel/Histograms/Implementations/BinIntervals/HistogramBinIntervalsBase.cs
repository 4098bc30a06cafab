/*
 * Collects the sub-indices of one device variable as bin borders and reads them as floats.
 * AssignDevice gathers the variables and subscribes to their Value changes, then raises
 * ValuesChanged with the whole list each time. The sync engine is set separately, and ForceUpdate
 * rereads through it. UnAssignDevice and Dispose drop the subscriptions.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms.Implementations.BinIntervals;

/// <summary>
/// The borders of a histogram's bins, which a histogram chart takes as its axis ticks: the
/// sub-indices of a variable from the first one on, as many as given or, with none given, all the
/// variable has. Read when the device is assigned and whenever ForceUpdate asks.
/// </summary>
public abstract class HistogramBinIntervalsBase : IHistogramBinIntervals
{
    private readonly string _variableId;
    private readonly int _firstSubIndex;
    private readonly int _numberOfSubVariables;
    /// <summary>
    /// Held in sub-index order, which is also the order GetValues and ValuesChanged report.
    /// </summary>
    private readonly List<ISensorVariable> _values = new();
    /// <summary>
    /// May stay null; ForceUpdate then reads nothing.
    /// </summary>
    private IVariableSyncEngine _syncEngine;

    protected HistogramBinIntervalsBase(string variableId, int firstSubIndex, int numberOfSubVariables)
    {
        _variableId = variableId;
        _firstSubIndex = firstSubIndex;
        _numberOfSubVariables = numberOfSubVariables;
    }

    public event EventHandler<ValueChangedEventArgs<IEnumerable<float>>> ValuesChanged;

    public string Title { get; set; }

    public string TitleToolTip { get; set; }

    public bool IsDeviceAssigned { get; private set; }

    /// <summary>
    /// Is 0 before a device is assigned or after it is unassigned.
    /// </summary>
    public int GetNumberOfValues() => _values.Count;

    /// <summary>
    /// Returns a new list, so later reassignment does not change a list already handed out.
    /// </summary>
    public IEnumerable<double> GetValues() => _values.Select(value => (double)ReadValue(value)).ToList();

    public void AssignDevice(ISensor sensor)
    {
        // Drops the earlier subscriptions first, so assigning twice never subscribes a variable
        // twice. A null sensor leaves the object unassigned.
        UnAssignDevice();
        if (sensor == null)
        {
            return;
        }

        // With a count, runs from the first sub-index up to first plus count minus one. With 0, it
        // runs until the lookup fails. For example, first 1 and count 0 on a variable with
        // sub-indices 1 to 8 gives 8 values and stops at 9.
        for (var subIndex = _firstSubIndex; _numberOfSubVariables == 0 || subIndex < _firstSubIndex + _numberOfSubVariables; subIndex++)
        {
            var value = sensor.GetVariable<ISensorVariable>(_variableId, subIndex);
            // A lookup that returns a variable already held ends the run the same way as a missing
            // one.
            if (value == null || _values.Contains(value))
            {
                // Only an open count with at least one value found ends quietly. A fixed count, or
                // nothing at the first sub-index, throws, and IsDeviceAssigned stays false.
                if (_numberOfSubVariables == 0 && _values.Count > 0)
                {
                    break;
                }

                throw new InvalidDeviceModelException($"Variable [{_variableId}:{subIndex}] not found.");
            }

            value.PropertyChanged += Value_PropertyChanged;
            _values.Add(value);
        }

        IsDeviceAssigned = true;
    }

    public void UnAssignDevice()
    {
        // Unsubscribes before clearing, since a cleared list would leave the handlers attached.
        _values.ForEach(value => value.PropertyChanged -= Value_PropertyChanged);
        _values.Clear();
        IsDeviceAssigned = false;
    }

    public void SetSyncEngine(IVariableSyncEngine syncEngine) => _syncEngine = syncEngine;

    /// <summary>
    /// Asks the engine to reread each value.
    /// </summary>
    public void ForceUpdate() => _values.ForEach(value => _syncEngine?.ForceUpdate(value));

    public void Dispose()
    {
        // Unassigns before dropping the engine.
        UnAssignDevice();
        _syncEngine = null;
    }

    /// <summary>
    /// A null value reads as 0, as does any variable type not listed. A long or ulong can lose
    /// precision as a float.
    /// </summary>
    private static float ReadValue(ISensorVariable value) => value switch
    {
        ISensorVariable<float?> single => single.Value.GetValueOrDefault(),
        ISensorVariable<double?> number => (float)number.Value.GetValueOrDefault(),
        ISensorVariable<long?> signed => signed.Value.GetValueOrDefault(),
        ISensorVariable<ulong?> unsigned => unsigned.Value.GetValueOrDefault(),
        _ => 0
    };

    private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Reacts to the Value property only; the event carries every value, not only the changed
        // one.
        if (e.PropertyName == nameof(ISensorVariable<float?>.Value))
        {
            ValuesChanged?.Invoke(this, new ValueChangedEventArgs<IEnumerable<float>>(_values.Select(ReadValue).ToList()));
        }
    }
}
