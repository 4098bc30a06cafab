using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Carries the new process data in of a port.
    /// </summary>
    public class ProcessDataChangedEventArgs : EventArgs
    {
        public ProcessDataChangedEventArgs(ProcessData processData, DateTime? timeStamp = null)
        {
            ProcessData = processData;
            TimeStamp = timeStamp ?? DateTime.Now;
        }

        public DateTime TimeStamp { get; }

        public ProcessData ProcessData { get; }
    }
}
