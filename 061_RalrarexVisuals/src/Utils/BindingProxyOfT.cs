using System;
using System.Windows;

namespace Ralrarex.Visuals.Utils
{
    /// <summary>
    /// Typed <see cref="BindingProxy"/>: declared as a resource (through a concrete subclass, since
    /// XAML takes no generic type), it carries a view model of type T for bindings outside the visual
    /// tree.
    /// </summary>
    public class BindingProxy<T> : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(T), typeof(BindingProxy<T>), new UIPropertyMetadata(null));

        public T Data
        {
            get => (T)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        /// <summary>
        /// A copy is of the same concrete subclass.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}
