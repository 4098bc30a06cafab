/*
 * Log entry for one IO-Link process-data sample. Text is rebuilt on every read from the given
 * timestamp, two tabs, and the data bytes as hex.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Utils;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class IoLinkMessageItem : IMessageItem
    {
        private readonly byte[] _data;
        private readonly DateTime _timeStamp;

        public IoLinkMessageItem(ProcessData pdi, DateTime timeStamp)
        {
            _timeStamp = timeStamp;
            _data = pdi.Data;
        }

        public string Text => $"{_timeStamp.ToPreciseTimeString()}\t\t{BitConverter.ToString(_data).FormatBytes()}";
    }
}
