/*
 * A ListView that scrolls whichever item becomes selected into view, including selections set from
 * code or bindings.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.Controls
{
    public class AutoScrollListView : ListView
    {
        public AutoScrollListView()
        {
            SelectionChanged += ListBoxScroll_SelectionChanged;
        }

        private void ListBoxScroll_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ScrollIntoView(this.SelectedItem);
        }
    }
}
