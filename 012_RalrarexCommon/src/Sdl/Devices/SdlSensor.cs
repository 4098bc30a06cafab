/*
 * Builds a sensor's variables from its SDL profile and its signals from those variables.
 * SetProfile may be called again at any time: it replaces the profile, the variable list and the
 * signal list wholesale and raises PropertyChanged for Variables, so lists handed out earlier are
 * not updated. Until it is called both lists are empty. CreateVariable turns one profile entry
 * into a data item of fixed bit length, numbers it by its did and gives it to the variable factory
 * together with the client, through which the variable reaches the device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;
using Ralrarex.Common.Import.Sdl.Loader.V1;
using Ralrarex.Common.Sdl.Signals;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Sdl.Devices;

/// <summary>
/// A sensor on SDL: its variables are the data identifiers its profile declares (parameters read
/// and written, monitoring values only read), each reached through the client by its number. A
/// sensor without a profile has no variables. Its signals are its monitoring values, each read
/// from the device when it is updated.
/// </summary>
public class SdlSensor : ISdlSensor, IDisposable
{
    private readonly SensorVariableFactory _variableFactory = new SensorVariableFactory();
    private readonly ISdlSignalsFactory _signalsFactory = new SdlSignalsFactory();
    private List<ISensorVariable> _variables = new List<ISensorVariable>();
    private List<ISignal> _signals = new List<ISignal>();
    /// <summary>
    /// Null until SetProfile gets a profile; HasDescription reports exactly this.
    /// </summary>
    private sdl_core _profile;

    public SdlSensor(ISdlClient client, SdlSensorIdentity identity)
    {
        Client = client;
        Identity = identity;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public event EventHandler SensorDisposingEvent;

    public ISdlClient Client { get; }

    public IIdentity Identity { get; }

    public IEnumerable<IDevice> SubDevices => Enumerable.Empty<IDevice>();

    /// <summary>
    /// The cast holds because the constructor accepts only an SdlSensorIdentity.
    /// </summary>
    public string CompatibilityId => ((SdlSensorIdentity)Identity).CompatibilityId;

    public bool IsOperational => true;

    public bool HasDescription => _profile != null;

    public IEnumerable<ISensorVariable> Variables => _variables;

    public IEnumerable<ISignal> GetSignals() => _signals;

    public T GetVariable<T>(string variableId, int subIndex = 0) where T : ISensorVariable => Variables.GetVariable<T>(variableId, subIndex);

    public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable => Variables.GetVariable<T>(variableIndex, subIndex);

    public void SetProfile(sdl_core profile)
    {
        _profile = profile;
        // Parameters come first, monitoring values after, each in profile order; a null profile or
        // a null list adds nothing, and entries whose type CreateVariable does not map are
        // dropped.
        _variables = (profile?.param ?? Array.Empty<type_param>()).Select(p => CreateVariable(p, Access.ReadWrite))
            .Concat((profile?.monitoring ?? Array.Empty<type_param>()).Select(p => CreateVariable(p, Access.ReadOnly)))
            .Where(v => v != null)
            .ToList();
        // Signals are made from the variables that are not writable, with no signal source; the
        // factory makes none for strings and byte arrays.
        _signals = _signalsFactory.Create(_variables.Where(v => !v.IsWritable), null).ToList();
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Variables)));
    }

    public void Dispose()
    {
        SensorDisposingEvent?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Null for a type no variable is made of (64-bit floats, byte arrays of no fixed form).
    /// </summary>
    private ISensorVariable CreateVariable(type_param param, Access access)
    {
        // The v-prefixed types map to the same widths as their plain ones; strings and byte arrays
        // get a fixed length of byte.MaxValue, 255 bytes.
        DataItemBase item = param.type switch
        {
            ctype.@bool => new BooleanItem(param.name),
            ctype.int8 or ctype.vint8 => new IntegerItem(param.name, new IntegerT { bitLength = 8 }),
            ctype.int16 or ctype.vint16 => new IntegerItem(param.name, new IntegerT { bitLength = 16 }),
            ctype.int32 or ctype.vint32 => new IntegerItem(param.name, new IntegerT { bitLength = 32 }),
            ctype.int64 => new IntegerItem(param.name, new IntegerT { bitLength = 64 }),
            ctype.uint8 or ctype.vuint8 => new UIntegerItem(param.name, new UIntegerT { bitLength = 8 }),
            ctype.uint16 or ctype.vuint16 => new UIntegerItem(param.name, new UIntegerT { bitLength = 16 }),
            ctype.uint32 or ctype.vuint32 => new UIntegerItem(param.name, new UIntegerT { bitLength = 32 }),
            ctype.uint64 => new UIntegerItem(param.name, new UIntegerT { bitLength = 64 }),
            ctype.float32 => new FloatItem(param.name, new Float32T()),
            ctype.@string => new StringItem(param.name, new StringT { fixedLength = byte.MaxValue }),
            ctype.byteArray => new OctetStringItem(param.name, new OctetStringT { fixedLength = byte.MaxValue }),
            _ => null
        };
        if (item == null)
        {
            return null;
        }

        // A did is hex with a 0x or 0X prefix, else decimal: "0x8275" gives 33397 and "100" gives
        // 100. Any other form makes int.Parse throw, and the exception leaves SetProfile.
        item.Index = param.did.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
            ? int.Parse(param.did.Substring(2), NumberStyles.HexNumber)
            : int.Parse(param.did);
        item.AccessRights = access;
        return _variableFactory.Create(item, Client);
    }
}
