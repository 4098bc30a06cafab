/*
 * Colours a TextBox's text from an IInputValidator DataContext: the original foreground while
 * IsInputValid is true, and InValidForeGroundBrush otherwise. On attach and on each DataContext
 * change, AttachModel drops the previous subscription before subscribing to the new model, so at
 * most one model is watched at a time. Detaching removes both the DataContext and model
 * subscriptions.
 */
using Caliburn.Micro;

using Microsoft.Xaml.Behaviors;

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Ralrarex.Visuals.Ex
{
    public class TextBoxValidationBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty InValidForeGroundBrushProperty =
            DependencyProperty.Register(nameof(InValidForeGroundBrush), typeof(Brush),
                typeof(TextBoxValidationBehavior), new PropertyMetadata(default));

        public Brush InValidForeGroundBrush
        {
            get => (Brush)GetValue(InValidForeGroundBrushProperty);
            set => SetValue(InValidForeGroundBrushProperty, value);
        }

        /// <summary>
        /// Captured once at attach time and restored whenever input becomes valid, so a foreground
        /// set on the TextBox later is replaced on the next valid state.
        /// </summary>
        private Brush _origForeGround;

        private PropertyChangedBase _observed;

        /// <summary>
        /// Kept so that the same delegate instance can be removed from _observed, because a newly
        /// created lambda would not unsubscribe.
        /// </summary>
        private PropertyChangedEventHandler _observedHandler;

        private void UpdateValidation(bool isValid)
        {
            if (isValid)
            {
                AssociatedObject.Foreground = _origForeGround;
            }
            else
            {
                AssociatedObject.Foreground = InValidForeGroundBrush;
            }
        }

        protected override void OnAttached()
        {
            _origForeGround = AssociatedObject.Foreground;

            // The DataContext is read here and again whenever it changes after attaching.
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            AttachModel(AssociatedObject.DataContext);

            base.OnAttached();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AttachModel(e.NewValue);
        }

        private void AttachModel(object model)
        {
            // Unsubscribing the old model first stops a replaced DataContext from still changing
            // the colour.
            if (_observed != null)
            {
                _observed.PropertyChanged -= _observedHandler;
                _observed = null;
                _observedHandler = null;
            }

            // A DataContext that is not an IInputValidator leaves the foreground as it last was.
            if (model is IInputValidator vm)
            {
                UpdateValidation(vm.IsInputValid);

                // Live updates need a PropertyChangedBase; any other IInputValidator only gets the
                // colour for its state when it becomes the DataContext.
                if (vm is PropertyChangedBase m)
                {
                    _observedHandler = (sender, args) =>
                    {
                        // Only IsInputValid notifications cause a recolour; every other property
                        // name is ignored.
                        if (args.PropertyName == nameof(vm.IsInputValid))
                        {
                            UpdateValidation(vm.IsInputValid);
                        }
                    };
                    m.PropertyChanged += _observedHandler;
                    _observed = m;
                }
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            // Passing null only releases the current subscription and does not restore the
            // original foreground.
            AttachModel(null);
            base.OnDetaching();
        }
    }
}
