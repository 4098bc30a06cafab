using System.Windows;
using System.Windows.Input;

namespace Ralrarex.Visuals.Utils
{
    public static class UIElementExtensions
    {
        /// <summary>
        /// Each call adds another handler, and one Disable removes only one, so pair the calls
        /// exactly.
        /// </summary>
        public static void EnableMouseDownEventSwallowing(this UIElement uiElement)
        {
            uiElement.PreviewMouseDown += HandlePreviewMouseDown;
        }

        public static void DisableMouseDownEventSwallowing(this UIElement uiElement)
        {
            uiElement.PreviewMouseDown -= HandlePreviewMouseDown;
        }

        private static void HandlePreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            //this is especially necessary to enter number dynamically to a textbox. otherwise the click leaks to the grid
            //cell editing will be confused then and may throw unknown number errors -> see datavis.exe crash
            if (sender is UIElement uiElement && uiElement.IsMouseOver)
            {
                // Handling the preview also marks the bubbling MouseDown handled, so ordinary
                // handlers on ancestors such as the grid do not run.
                e.Handled = true;
            }
        }
    }
}
