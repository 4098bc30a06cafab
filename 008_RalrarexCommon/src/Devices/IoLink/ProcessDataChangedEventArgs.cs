using System;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Carries the new process data in of a port.
    /// </summary>
    public class ProcessDataChangedEventArgs : EventArgs
    {
        public ProcessDataChangedEventArgs(ProcessData processData)
        {
            ProcessData = processData;
        }

        public ProcessData ProcessData { get; }
    }
}
