using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Sdl.Signals;

/// <summary>
/// Makes one signal per numeric or boolean variable, with the variable's id, as the EDS signals
/// are typed: signed values up to 32 bits as int, unsigned ones (and booleans) as uint, floats as
/// float, 64-bit ones as long and ulong. Variables of other types (strings, byte arrays) make none.
/// </summary>
public class SdlSignalsFactory : ISdlSignalsFactory
{
    public IEnumerable<ISignal> Create(IEnumerable<ISensorVariable> variables, ISignalSource signalSource)
    {
        return variables.Select(v => Create(v, signalSource)).Where(s => s != null).ToList();
    }

    private static ISignal Create(ISensorVariable variable, ISignalSource source)
    {
        return variable switch
        {
            ISensorVariable<long?> v when v.Item.BitLength > 32 => new SdlSignal<long, long?>(v, source, value => value ?? default),
            ISensorVariable<long?> v => new SdlSignal<int, long?>(v, source, value => (int)(value ?? default)),
            ISensorVariable<ulong?> v when v.Item.BitLength > 32 => new SdlSignal<ulong, ulong?>(v, source, value => value ?? default),
            ISensorVariable<ulong?> v => new SdlSignal<uint, ulong?>(v, source, value => (uint)(value ?? default)),
            ISensorVariable<bool?> v => new SdlSignal<uint, bool?>(v, source, value => value == true ? 1u : 0u),
            ISensorVariable<float?> v => new SdlSignal<float, float?>(v, source, value => value ?? default),
            _ => null
        };
    }
}
