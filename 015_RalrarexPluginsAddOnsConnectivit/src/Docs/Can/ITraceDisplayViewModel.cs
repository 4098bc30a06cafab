/*
 * Contract for a CAN trace display: add timestamped frame samples, clear, trim to a message count,
 * scroll to the end, with a pluggable base-timestamp source.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;
using System;
using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    public interface ITraceDisplayViewModel
    {
        Func<ulong> BaseTimeStampProvider { get; set; }
        void ScrollToBottom();
        void AddFrames(IList<Sample<CanFrame>> frames);
        void Clear();
        void RemoveOldMessages(int messageCountLimit);
    }
}
