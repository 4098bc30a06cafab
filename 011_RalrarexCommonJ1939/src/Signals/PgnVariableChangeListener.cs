/*
 * Finds, among the device's variables, the one whose index metadata equals the message's PGN SPN
 * and, if an SPN is given, the destination address variable. One handler is attached to both, so a
 * change to either passes the device, both variables and the message name to the callback. Dispose
 * detaches that handler again.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.J1939.Signals;

/// <summary>
/// Watches the variable holding the PGN of one DBC message, and the variable holding the PDU1
/// destination address, and hands each change on, so the message is decoded under its new PGN.
/// </summary>
public class PgnVariableChangeListener : IDisposable
{
    private static readonly ILogger Logger = Logger<PgnVariableChangeListener>.Create();
    private readonly Action<IJ1939Device, ISensorVariable, ISensorVariable, string> _changeSignalPgn;
    private readonly ISensorVariable _destinationAddressVariable;
    private readonly IJ1939Device _device;
    private readonly string _messageName;
    private readonly ISensorVariable _pgnVariable;

    public PgnVariableChangeListener(IJ1939Device device, (string MessageName, int PgnSpn) messageInfo,
        int? destinationAddressSpn, Action<IJ1939Device, ISensorVariable, ISensorVariable, string> changeSignalPgn)
    {
        _device = device;
        _messageName = messageInfo.MessageName;
        _changeSignalPgn = changeSignalPgn;
        _pgnVariable = FindVariable(device, messageInfo.PgnSpn);
        // Without a destination address SPN this stays null, and the callback is then handed null
        // for it.
        _destinationAddressVariable = destinationAddressSpn is { } spn ? FindVariable(device, spn) : null;

        if (_pgnVariable != null)
        {
            _pgnVariable.ValueChanged += Variable_ValueChanged;
        }

        if (_destinationAddressVariable != null)
        {
            _destinationAddressVariable.ValueChanged += Variable_ValueChanged;
        }
    }

    /// <summary>
    /// Until this runs, the device's variables hold references to this listener through their
    /// events.
    /// </summary>
    public void Dispose()
    {
        if (_pgnVariable != null)
        {
            _pgnVariable.ValueChanged -= Variable_ValueChanged;
        }

        if (_destinationAddressVariable != null)
        {
            _destinationAddressVariable.ValueChanged -= Variable_ValueChanged;
        }
    }

    private static ISensorVariable FindVariable(IJ1939Device device, int spn)
    {
        // The first variable whose index metadata equals the SPN, or null when none does; a
        // variable without an item never matches.
        return device.Variables.FirstOrDefault(variable => variable.Item?.GetValue<IndexMetaData, int>() == spn);
    }

    private void Variable_ValueChanged(object sender, ValueChangedEventArgs e)
    {
        // With no PGN variable there is nothing to re-target, so a change of the destination
        // address alone is ignored.
        if (_pgnVariable == null)
        {
            return;
        }

        try
        {
            _changeSignalPgn(_device, _pgnVariable, _destinationAddressVariable, _messageName);
        }
        catch (Exception ex)
        {
            // The handler has logged and reported the failure; the message keeps its PGN.
            Logger.Debug(ex, $"PGN of message {_messageName} not changed");
        }
    }
}
