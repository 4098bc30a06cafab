using System;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Signals;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Subjects;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <inheritdoc cref="IObservable{T}"/>
    public class IoddParameterObservable<T> : Ralrarex.Common.Interfaces.IObservable<Sample<T>>, IDisposable
    {
        private readonly ISensorVariable _variable;

        /// <summary>
        /// Gets the subject observable.
        /// </summary>
        protected readonly Subject<Sample<T>> Subject = new Subject<Sample<T>>();

        /// <inheritdoc />
        /// <param name="variable">The sensor variable this inteface was created for.</param>
        public IoddParameterObservable(ISensorVariable variable)
        {
            _variable = variable;
            // The handler keeps this instance reachable from the variable until Dispose
            // unsubscribes.
            _variable.PropertyChanged += Variable_PropertyChanged;
        }

        /// <inheritdoc />
        public virtual void Dispose()
        {
            // The subject is disposed before the handler is removed, so a change raised in between
            // would reach a disposed subject.
            Subject?.Dispose();
            _variable.PropertyChanged -= Variable_PropertyChanged;
        }

        /// <inheritdoc />
        public IDisposable Subscribe(IObserver<Sample<T>> observer)
        {
            return Subject.Subscribe(observer);
        }

        /// <inheritdoc />
        public Sample<T> GetCurrent()
        {
            return new Sample<T>(GetValue(), DateTime.Now);
        }

        /// <summary>
        /// Handle a new value from the variable.
        /// </summary>
        /// <param name="newValue">The new value sent by the variable.</param>
        protected virtual void HandleNewValue(T newValue)
        {
            Subject.OnNext(new Sample<T>(newValue, DateTime.Now));
        }

        /// <summary>
        /// Gets the value in the correct type.
        /// </summary>
        protected T GetValue()
        {
            var value = _variable.GetValue();

            // Values with a matching value item are reported by that item's name, so T must be
            // string for such parameters or the cast fails.
            if (_variable.Item?.ValueItems.FirstOrDefault(v => v.Value.Equals(value)) is { } singleValue)
            {
                return (T)(object)singleValue.Name;
            }

            // Throws InvalidCastException when T does not match the raw value type.
            return (T)value;
        }

        private void Variable_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only "Value" changes are forwarded; a null property name would throw here.
            if (e.PropertyName.Equals("Value"))
            {
                HandleNewValue(GetValue());
            }
        }
    }
}
