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

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        private static void OnModelChanged(DependencyObject targetLocation, DependencyPropertyChangedEventArgs args)
        {
            if (args.OldValue == args.NewValue)
            {
                return;
            }

            UIElement view = null;
            if (args.NewValue != null)
            {
                view = ViewLocator.LocateForModel(args.NewValue);
                ViewModelBinder.Bind(args.NewValue, view, null);
            }

            if (targetLocation is ContentControl contentControl)
            {
                contentControl.Content = view;
            }
        }
    }
}
