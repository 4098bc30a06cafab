using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    /// Holds content that is made from its template only once the control is loaded (a heavy control
    /// such as a diagram is not built before it is shown); DeferredContentLoaded tells when it is.
    /// </summary>
    public class DeferredContent : ContentControl
    {
        public static readonly RoutedEvent DeferredContentLoadedEvent = EventManager.RegisterRoutedEvent(
            nameof(DeferredContentLoaded), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DeferredContent));

        public static readonly DependencyProperty DeferredContentTemplateProperty = DependencyProperty.Register(
            nameof(DeferredContentTemplate), typeof(DataTemplate), typeof(DeferredContent));

        public DeferredContent()
        {
            Loaded += OnLoaded;
        }

        public event RoutedEventHandler DeferredContentLoaded
        {
            add => AddHandler(DeferredContentLoadedEvent, value);
            remove => RemoveHandler(DeferredContentLoadedEvent, value);
        }

        public DataTemplate DeferredContentTemplate
        {
            get => (DataTemplate)GetValue(DeferredContentTemplateProperty);
            set => SetValue(DeferredContentTemplateProperty, value);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (Content != null || DeferredContentTemplate == null)
            {
                return;
            }

            Content = DeferredContentTemplate.LoadContent();
            RaiseEvent(new RoutedEventArgs(DeferredContentLoadedEvent, this));
        }
    }
}
