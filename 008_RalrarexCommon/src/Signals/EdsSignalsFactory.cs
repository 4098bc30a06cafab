/*
 * Turns a CANopen device description into signals fed by the PDO service. Objects are taken in
 * index order. An object without sub-items counts itself; one with sub-items counts only its
 * sub-items, each paired with its id. Only PDO-mappable entries are kept. The private Create picks
 * a converter from the raw 64-bit sample to the signal's value type, or yields null for a type it
 * does not handle, and such entries are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.CanOpen.Pdo;
using Ralrarex.Common.Devices.CanOpen.Variables;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Signals
{
    /// <summary>
    /// Makes one signal per PDO-mappable numeric object of a description, with the id of its
    /// variable ("{index:X4}_{name}", a sub-object's "{index:X4}_{subindex:X2}_{name}"): signed
    /// values up to 32 bits as int, unsigned ones (and booleans) as uint, reals as float and double,
    /// 64-bit ones as long and ulong.
    /// </summary>
    public class EdsSignalsFactory : IEdsSignalsFactory
    {
        public IEnumerable<ISignal> Create(IDeviceDescription eds, IPdoService pdoService)
        {
            // Example: object 0x6000 with sub-item 1 named "Input1" gives "6000_01_Input1", and
            // the parent object itself gets no signal.
            var objects = eds.ObjectDictionary.Values.OrderBy(o => o.Index).SelectMany(o => o.Items.Count == 0
                ? new[] { (Object: o, Id: $"{o.Index:X4}_{o.ParameterName}") }
                : o.Items.Select(s => (Object: (IEdsObject)s, Id: $"{o.Index:X4}_{s.SubIndex:X2}_{s.ParameterName}")));
            // The PDO service also serves as every signal's source. ToList builds all signals at
            // once instead of building them again on each enumeration.
            return objects.Where(o => o.Object.PdoMapping).Select(o => Create(o.Object, o.Id, pdoService)).Where(s => s != null).ToList();
        }

        private static ISignal Create(IEdsObject edsObject, string id, ISignalSource source)
        {
            var metaData = new IMetaData[] { new IndexMetaData(edsObject.Index), new BitLengthMetaData(edsObject.BitLength) };
            var bits = edsObject.BitLength;
            var type = edsObject.SystemType;
            if (type == typeof(sbyte) || type == typeof(short) || type == typeof(int))
            {
                // The raw bits and the object's bit length go to SensorVariableFactory.SignExtend,
                // and the result is cast to int.
                return new CanOpenSignal<int>(id, edsObject.ParameterName, source, metaData,
                    raw => (int)SensorVariableFactory.SignExtend(raw, bits));
            }

            if (type == typeof(bool) || type == typeof(byte) || type == typeof(ushort) || type == typeof(uint))
            {
                return new CanOpenSignal<uint>(id, edsObject.ParameterName, source, metaData, raw => (uint)raw);
            }

            if (type == typeof(long))
            {
                return new CanOpenSignal<long>(id, edsObject.ParameterName, source, metaData,
                    raw => SensorVariableFactory.SignExtend(raw, bits));
            }

            if (type == typeof(ulong))
            {
                return new CanOpenSignal<ulong>(id, edsObject.ParameterName, source, metaData, raw => raw);
            }

            if (type == typeof(float))
            {
                // Casting to int keeps the low 32 bits, which are then read as the bit pattern of
                // an IEEE single-precision float.
                return new CanOpenSignal<float>(id, edsObject.ParameterName, source, metaData,
                    raw => BitConverter.Int32BitsToSingle((int)raw));
            }

            // Any other system type, such as a string, gives null, and the caller filters it out.
            return type == typeof(double)
                ? new CanOpenSignal<double>(id, edsObject.ParameterName, source, metaData, BitConverter.UInt64BitsToDouble)
                : null;
        }
    }
}
