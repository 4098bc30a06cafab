// Stands in for Microsoft.Xaml.Behaviors' Behavior<T> and TriggerAction<T> (package
// Microsoft.Xaml.Behaviors.Wpf, not served here).
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// Something attached to one element: Attach sets AssociatedObject and calls OnAttached, Detach
    /// calls OnDetaching and clears it.
    /// </summary>
    public abstract class AttachableBase<T> : Animatable where T : DependencyObject
    {
        public T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
            {
                return;
            }

            if (AssociatedObject != null)
            {
                throw new InvalidOperationException("An instance can be attached to one object only.");
            }

            AssociatedObject = (T)dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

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
    /// An action a trigger runs: CallInvoke runs Invoke while the action is attached.
    /// </summary>
    public abstract class TriggerAction<T> : AttachableBase<T> where T : DependencyObject
    {
        public void CallInvoke(object parameter)
        {
            if (AssociatedObject != null)
            {
                Invoke(parameter);
            }
        }

        protected abstract void Invoke(object parameter);
    }
}
