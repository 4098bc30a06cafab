// Stands in for Caliburn.Micro's WindowManager (platform package Caliburn.Micro, not served here).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    /// <summary>
    /// Shows a view model in a window: its view (found by the naming rule) is the window or becomes the
    /// window's content, bound to the model, titled by its DisplayName; the model is activated when
    /// shown and deactivated (closed) with the window.
    /// </summary>
    public class WindowManager : IWindowManager
    {
        private static readonly HashSet<Window> DialogWindows = new HashSet<Window>();

        public static bool IsShownAsDialog(Window window) => DialogWindows.Contains(window);

        public virtual async Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, true, context, settings);
            DialogWindows.Add(window);
            try
            {
                return window.ShowDialog();
            }
            finally
            {
                DialogWindows.Remove(window);
            }
        }

        public virtual async Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, false, context, settings);
            window.Show();
        }

        protected virtual async Task<Window> CreateWindowAsync(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel, context);
            var window = view as Window ?? new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            var owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            if (owner != null && !ReferenceEquals(owner, window))
            {
                window.Owner = owner;
            }

            ViewModelBinder.Bind(rootModel, window, context);
            if (rootModel is IHaveDisplayName && !BindingOperations.IsDataBound(window, Window.TitleProperty))
            {
                window.SetBinding(Window.TitleProperty, new Binding(nameof(IHaveDisplayName.DisplayName)) { Mode = BindingMode.TwoWay });
            }

            if (rootModel is IActivate activate)
            {
                await activate.ActivateAsync();
            }

            if (rootModel is IDeactivate deactivate)
            {
                window.Closed += async (s, e) => await deactivate.DeactivateAsync(true);
            }

            return window;
        }
    }
}
