using System.Windows.Controls;
using DevExpress.Xpf.Diagram;

namespace Ralrarex.Visuals.Ex
{
    /// <summary>
    /// Settings of a diagram that only shows a device's state: the user edits nothing in it.
    /// </summary>
    public static class DiagramControlEx
    {
        /// <summary>
        /// The diagram opens no context menu (its editing commands do not apply to a shown state).
        /// </summary>
        public static void HideContextMenu(DiagramControl diagram)
        {
            diagram.ContextMenu = null;
            diagram.ContextMenuOpening += (sender, e) => e.Handled = true;
        }
    }
}
