/*
 * Provides a Freezable that holds one arbitrary object in a bindable Data property, so a bound
 * value can be stored as an object and looked up from other bindings.
 */
using System.Windows;

namespace Ralrarex.Visuals.Utils
{
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        /// <summary>
        /// Freezable calls this when it needs a fresh instance, for example while cloning, so it
        /// must return this same type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }
    }
}
