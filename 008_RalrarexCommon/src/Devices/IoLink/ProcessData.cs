namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Raw process data bytes of one port as the master reports them, with the master's valid flag.
    /// </summary>
    public class ProcessData
    {
        public ProcessData(byte[] data, bool isValid)
        {
            Data = data;
            IsValid = isValid;
        }

        public byte[] Data { get; }

        public bool IsValid { get; }
    }
}
