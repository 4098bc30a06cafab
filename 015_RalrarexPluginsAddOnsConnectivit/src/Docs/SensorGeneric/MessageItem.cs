/*
 * Wraps a log message as text prefixed with the local creation time to microseconds and two tabs.
 */
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.SensorGeneric
{
    public class MessageItem
    {
        public MessageItem(string message)
        {
            Text = $"{DateTime.Now:dd/MM/yyyy HH:mm:ss,ffffff}\t\t{message}";
        }

        public string Text { get; }
    }
}
