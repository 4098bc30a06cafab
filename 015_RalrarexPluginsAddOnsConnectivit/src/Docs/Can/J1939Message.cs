/*
 * Immutable result of decoding one J1939 frame: a one-line summary, optional detail lines and an
 * optional row brush, either of which may be null.
 */
using System.Windows.Media;
using Ralrarex.Common.J1939.Protocol;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    public class J1939Message
    {
        public J1939Message(string info, string[] details, Brush background = null)
        {
            Info = info;
            Details = details;
            Background = background;
        }

        public string Info { get; }
        public string[] Details { get; }
        public Brush Background { get; }
    }
}
