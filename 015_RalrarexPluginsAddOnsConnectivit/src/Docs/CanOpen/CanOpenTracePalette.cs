/*
 * Static WPF brushes used to colour CANopen trace rows by message kind. Each property returns a
 * predefined, frozen Brushes instance, so every access yields the same shared object.
 */
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen
{
    public static class CanOpenTracePalette
    {
        public static Brush NmtBrush => Brushes.Orange;
        public static Brush SdoBrush => Brushes.LightGreen;
        public static Brush SdoAbortBrush => Brushes.LimeGreen;
        public static Brush TxPdoBrush => Brushes.LightBlue;
        public static Brush SrdoBrush => Brushes.PaleVioletRed;
        public static Brush SrdoInvalidBrush => Brushes.MediumVioletRed;
        public static Brush SyncBrush => Brushes.Aquamarine;
        public static Brush EmcyBrush => Brushes.OrangeRed;
        public static Brush HeartbeatBrush => Brushes.LightCyan;
    }
}
