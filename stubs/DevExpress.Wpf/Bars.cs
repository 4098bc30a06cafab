// Stands in for DevExpress.Xpf.Bars' menu items (packages DevExpress.Wpf.Core, not served here):
// plain WPF objects holding what the code sets.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace DevExpress.Xpf.Bars
{
    public enum GlyphSize
    {
        Default,
        Small,
        Large,
        Custom
    }

    public abstract class BarItem
    {
        public object Content { get; set; }

        public bool IsEnabled { get; set; } = true;

        public ICommand Command { get; set; }

        public GlyphSize GlyphSize { get; set; }

        public Size CustomGlyphSize { get; set; }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarSubItem : BarItem
    {
        public IList<BarItem> Items { get; } = new List<BarItem>();
    }
}
