// Stands in for Microsoft.Xaml.Behaviors' Behavior<T> and TriggerAction<T> (package
// Microsoft.Xaml.Behaviors.Wpf, not served here).
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Something attached to one element, its AssociatedObject. No view attaches one, so nothing
    /// attaches or detaches it here.
    /// </summary>
    public abstract class AttachableBase<T> : Animatable where T : DependencyObject
    {
        public T AssociatedObject { get; }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public abstract class Behavior<T> : AttachableBase<T> where T : DependencyObject
    {
    }

    /// <summary>
    /// An action a trigger runs through Invoke.
    /// </summary>
    public abstract class TriggerAction<T> : AttachableBase<T> where T : DependencyObject
    {
        protected abstract void Invoke(object parameter);
    }
}
