/*
 * Wraps an unsigned 64-bit device variable so that single bits can be read and set, and maps bit
 * indices to display text. Reads treat a missing variable or a null value as 0. Both write paths,
 * the ValueObject setter and SetStateForBitIndex, go through SetDeviceValue, which stores the
 * value and calls WriteToDevice only when a variable exists and the value actually changes.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.BitField
{
    /// <summary>
    /// A parameter backed by an unsigned device variable whose bits are read and set one by one;
    /// setting a bit writes the whole value back to the device.
    /// </summary>
    public class BitFieldParameter : DeviceParameter<ISensorVariable<ulong?>>, IBitFieldParameter
    {
        private readonly IList<BitDescription> _bitDescriptions;

        public BitFieldParameter(string variableId, int subIndex, IList<BitDescription> bitDescriptions)
            : base(variableId, subIndex)
        {
            _bitDescriptions = bitDescriptions;
        }

        public BitFieldParameter(string variableId, int subIndex, IList<BitDescription> bitDescriptions, ulong cyclicUpdateTimeMs)
            : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
            _bitDescriptions = bitDescriptions;
        }

        /// <summary>
        /// Yields indices in the order of the description list, duplicates included.
        /// </summary>
        public IEnumerable<int> DescribedBitIndices => _bitDescriptions.Select(bitDescription => bitDescription.BitIndex);

        public override object ValueObject
        {
            get => Variable?.Value ?? 0;
            set => SetDeviceValue((ulong)ObjectEx.TryConvertToInt64(value));
        }

        public string GetDescriptionForBitIndex(int bitIndex)
        {
            // Null when no description has this index; with duplicate indices the first one in the
            // list wins.
            return _bitDescriptions.FirstOrDefault(bitDescription => bitDescription.BitIndex == bitIndex)?.Description;
        }

        public bool GetStateForBitIndex(int bitIndex)
        {
            // Example: value 10 (binary 1010), bit 1: 10 >> 1 is 5, 5 & 1 is 1, so true; bit 2: 10
            // >> 2 is 2, 2 & 1 is 0, so false.
            return ((Variable?.Value ?? 0) >> bitIndex & 1) == 1;
        }

        public void SetStateForBitIndex(int bitIndex, bool state)
        {
            var value = Variable?.Value ?? 0;
            // Example: value 4, setting bit 0 gives 4 | 1 = 5; clearing bit 2 gives 4 & ~4 = 0.
            SetDeviceValue(state ? value | 1UL << bitIndex : value & ~(1UL << bitIndex));
        }

        protected override string GetValueName()
        {
            return nameof(Variable.Value);
        }

        private void SetDeviceValue(ulong value)
        {
            // Setting a bit to the state it already has changes nothing, so no device write
            // happens.
            if (Variable == null || Variable.Value == value)
            {
                return;
            }

            Variable.Value = value;
            WriteToDevice();
        }
    }
}
