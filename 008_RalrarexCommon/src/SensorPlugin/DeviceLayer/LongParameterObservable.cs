/*
 * Turns a long parameter's ValueChanged event into a stream of int values, each passed through a
 * mapper that defaults to the identity. The constructor hooks the parameter at once, and Dispose
 * disposes the subject and unhooks that handler, so Dispose releases the parameter's reference to
 * this object.
 */
using System;
using System.Reactive.Subjects;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    public class LongParameterObservable : Ralrarex.Common.Interfaces.IObservable<int>, System.IObservable<int>
    {
        /// <summary>
        /// Observers receive only changes made after they subscribe; GetCurrent supplies the
        /// present value.
        /// </summary>
        protected readonly Subject<int> Subject = new Subject<int>();
        private readonly ILongParameter _longParameter;
        private readonly Func<int, int> _valueMapper = value => value;

        public LongParameterObservable(ILongParameter longParameter)
        {
            _longParameter = longParameter;
            _longParameter.ValueChanged += LongParameter_ValueChanged;
        }

        /// <summary>
        /// Observes a value derived from the parameter's (a number of rows from a selected mode).
        /// </summary>
        public LongParameterObservable(ILongParameter longParameter, Func<int, int> valueMapper) : this(longParameter)
        {
            _valueMapper = valueMapper;
        }
        public IDisposable Subscribe(IObserver<int> observer)
        {
            return Subject.Subscribe(observer);
        }
        public int GetCurrent()
        {
            return GetValue();
        }
        public virtual void Dispose()
        {
            Subject?.Dispose();
            _longParameter.ValueChanged -= LongParameter_ValueChanged;
        }

        protected virtual void HandleNewValue(int newValue)
        {
            Subject.OnNext(newValue);
        }

        protected int GetValue()
        {
            // The long value is cast to int before mapping, and the mapper runs on every read
            // because nothing is cached.
            return _valueMapper((int) _longParameter.Value);
        }
        private void LongParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            HandleNewValue(GetValue());
        }
    }
}
