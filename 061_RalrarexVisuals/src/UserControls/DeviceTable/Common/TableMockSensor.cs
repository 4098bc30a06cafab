/*
 * An ISensor implementation for the device table. Its variables come from an injected provider on
 * every read, and its signals come from an array fixed at construction. Identity, sub-devices,
 * compatibility id and the status flags are never assigned, so they keep their default values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public class TableMockSensor : ISensor
{
    private readonly ISignal[] _signals;
    private readonly ITableVariableProvider _variableProvider;

    public TableMockSensor(ITableVariableProvider variableProvider, IEnumerable<ISignal> signals = null)
    {
        _variableProvider = variableProvider;
        // ToArray copies the sequence once, so later changes to the source do not reach
        // GetSignals. A null argument becomes an empty array.
        _signals = signals?.ToArray() ?? Array.Empty<ISignal>();
    }

    public event PropertyChangedEventHandler PropertyChanged;
    public event EventHandler SensorDisposingEvent;

    #region IDevice Members

    /// <summary>
    /// Get-only and never set, so this stays null, as do SubDevices and CompatibilityId.
    /// </summary>
    public IIdentity Identity { get; }

    public IEnumerable<IDevice> SubDevices { get; }

    public string CompatibilityId { get; }

    #endregion

    #region ISensor Members

    /// <summary>
    /// The provider is queried again on each access, so both GetVariable overloads search its
    /// current list.
    /// </summary>
    public IEnumerable<ISensorVariable> Variables => _variableProvider.GetVariables();

    public bool IsOperational { get; }

    public bool HasDescription { get; }

    public IEnumerable<ISignal> GetSignals()
    {
        return _signals;
    }

    public T GetVariable<T>(string variableId, int subIndex = 0) where T : ISensorVariable
    {
        return Variables.GetVariable<T>(variableId, subIndex);
    }

    public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable
    {
        return Variables.GetVariable<T>(variableIndex, subIndex);
    }

    #endregion
}
