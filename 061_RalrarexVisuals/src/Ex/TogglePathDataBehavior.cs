/*
 * Swaps a Path's Data between its original geometry and Data2 according to Toggle. The original is
 * captured on attach. OnToggleChanged applies the matching geometry on attach and whenever Toggle
 * changes, through either the dependency property callback or the CLR setter.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

using Microsoft.Xaml.Behaviors;

namespace Ralrarex.Visuals.Ex
{
    public class TogglePathDataBehavior : Behavior<Path>
    {
        public static readonly DependencyProperty Data2Property =
            DependencyProperty.Register(nameof(Data2), typeof(Geometry),
                typeof(TogglePathDataBehavior), new PropertyMetadata(default));

        public static readonly DependencyProperty ToggleProperty =
            DependencyProperty.Register(nameof(Toggle), typeof(bool),
                typeof(TogglePathDataBehavior), new PropertyMetadata(false, OnTogglePropertyChanged));

        private static void OnTogglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TogglePathDataBehavior)d).OnToggleChanged();
        }

        /// <summary>
        /// Captured once in OnAttached. Data assigned to the Path later is replaced by this value
        /// the next time Toggle becomes false.
        /// </summary>
        private Geometry _originalGeometry;

        public Geometry Data2
        {
            get => (Geometry)GetValue(Data2Property);
            set => SetValue(Data2Property, value);
        }

        public bool Toggle
        {
            get => (bool)GetValue(ToggleProperty);
            set
            {
                // The property-changed callback also swaps the path, so a value set by a binding or
                // style changes the path as well.
                SetValue(ToggleProperty, value);
                OnToggleChanged();
            }
        }

        private void OnToggleChanged()
        {
            // Toggle can change before the behaviour is attached; OnAttached calls this again so
            // the current value is applied then.
            if (AssociatedObject == null)
            {
                return;
            }

            if (Toggle)
            {
                // Changing Data2 alone while Toggle is true does not update the path, since only
                // Toggle has a change callback.
                AssociatedObject.Data = Data2;
            }
            else
            {
                AssociatedObject.Data = _originalGeometry;
            }
        }

        protected override void OnAttached()
        {
            _originalGeometry = AssociatedObject.Data;
            OnToggleChanged();

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
        }
    }
}
