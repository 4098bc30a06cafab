// Stands in for Caliburn.Micro's View attached properties (platform package Caliburn.Micro, not
// served here).
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// <c>cal:View.Model</c>: the content control shows the view of the model it is given, bound to
    /// that model.
    /// </summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View),
                new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.RegisterAttached("Context", typeof(object), typeof(View),
                new PropertyMetadata(null));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        public static object GetContext(DependencyObject d) => d.GetValue(ContextProperty);

        public static void SetContext(DependencyObject d, object value) => d.SetValue(ContextProperty, value);

        private static void OnModelChanged(DependencyObject targetLocation, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue == args.NewValue)
            {
                return;
            }

            UIElement view = null;
            if (args.NewValue != null)
            {
                var context = GetContext(targetLocation);
                view = ViewLocator.LocateForModel(args.NewValue, context);
                ViewModelBinder.Bind(args.NewValue, view, context);
            }

            switch (targetLocation)
            {
                case ContentControl contentControl:
                    contentControl.Content = view;
                    break;
                case Border border:
                    border.Child = view;
                    break;
                case Panel panel:
                    panel.Children.Clear();
                    if (view != null)
                    {
                        panel.Children.Add(view);
                    }
                    break;
            }
        }
    }
}
