/*
 * Trigger action that runs Command only while its element has focus and Condition evaluates to
 * true. GotFocus and LostFocus maintain a focus flag, which Invoke checks after the condition.
 */
using Microsoft.Xaml.Behaviors;

using System.Windows;
using System.Windows.Input;

namespace Ralrarex.Visuals.Ex
{
    public class WhenFocusedCommandAction : TriggerAction<FrameworkElement>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand),
                typeof(WhenFocusedCommandAction), new PropertyMetadata(default));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Without a Condition nothing runs: a null condition yields a null result, which Invoke
        /// treats the same as false.
        /// </summary>
        public ICommandExecutionCondition? Condition { get; set; }

        /// <summary>
        /// Starts false, so an element that is already focused when attached counts as unfocused
        /// until it next gets focus.
        /// </summary>
        private bool _isFocused;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            AssociatedObject.LostFocus += AssociatedObject_LostFocus;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
            AssociatedObject.LostFocus -= AssociatedObject_LostFocus;
        }

        protected override void Invoke(object parameter)
        {
            var conditionValue = Condition?.Evaluate(parameter);

            // Evaluate receives the trigger's parameter, which is also passed to Execute;
            // CanExecute is never consulted.
            if (conditionValue == null || conditionValue.Value == false)
            {
                return;
            }

            if (_isFocused)
            {
                Command?.Execute(parameter);
            }
        }

        private void AssociatedObject_LostFocus(object sender, RoutedEventArgs e)
        {
            _isFocused = false;
        }

        private void AssociatedObject_GotFocus(object sender, RoutedEventArgs e)
        {
            _isFocused = true;
        }
    }
}
