namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Raw process data bytes of one port as the master reports them, with the master's valid flag;
    /// or one named value decoded from a device's frame (J1939).
    /// </summary>
    public class ProcessData
    {
        public ProcessData(byte[] data, bool isValid)
        {
            Data = data;
            IsValid = isValid;
        }

        public ProcessData(string name, double value)
        {
            Name = name;
            Value = value;
            IsValid = true;
        }

        public byte[] Data { get; }

        public string Name { get; }

        public double Value { get; }

        public bool IsValid { get; }
    }
}
