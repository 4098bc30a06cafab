/*
 * Holds a fixed note text with an optional icon; both are set once at construction, and the icon
 * defaults to null.
 */
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public class NoteViewModel
    {
        public NoteViewModel(string text, ImageSource icon = null)
        {
            Text = text;
            Icon = icon;
        }

        public string Text { get; }
        public ImageSource Icon { get; }
    }
}
