/*
 * Holds one log line whose text is the local time at construction, two tabs, then the given
 * message.
 */
using Ralrarex.Common.Utils;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class CanOpenMessageItem : IMessageItem
    {
        public CanOpenMessageItem(string message)
        {
            Text = $"{DateTime.Now.ToPreciseTimeString()}\t\t{message}";
        }

        public string Text { get; }
    }
}
