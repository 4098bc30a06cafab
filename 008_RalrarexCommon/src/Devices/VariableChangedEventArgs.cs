using System;

namespace Ralrarex.Common.Devices
{
    /// <summary>
    /// A parameter write or read, addressed by index and subindex, with its raw bytes.
    /// </summary>
    public class VariableChangedEventArgs : EventArgs
    {
        public VariableChangedEventArgs(int index, int subIndex, byte[] value)
        {
            Index = index;
            SubIndex = subIndex;
            Value = value;
        }

        public int Index { get; }
        public int SubIndex { get; }
        public byte[] Value { get; }
    }
}
