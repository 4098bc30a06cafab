/*
 * Exposes a device variable whose value is a list of sensor variables as a typed array of T. The
 * DeviceParameter base binds the variable in AssignDevice and calls CheckVariableType here to
 * reject other variable kinds. Value then rebuilds the array from the bound variable on every
 * read. Factor is a separate stored number, and FactorChanged announces each change to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Array;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public class ArrayParameter<T> : DeviceParameter<ISensorVariable<IEnumerable<ISensorVariable>>>, IArrayParameter<T>
    {
        public ArrayParameter(string variableId, int subIndex)
            : base(variableId, subIndex)
        {
        }

        public ArrayParameter(string variableId, int subIndex, ulong cyclicUpdateTimeMs)
            : base(variableId, subIndex, cyclicUpdateTimeMs)
        {
        }

        public event EventHandler<FactorChangedEventArgs> FactorChanged;

        public IEnumerable<DetailedDeviceStatusDescription> CustomStatusDescriptions { get; set; }

        /// <summary>
        /// Starts at 1, so a listener that multiplies by it leaves values unchanged until Factor is
        /// set.
        /// </summary>
        private double _factor = 1;

        public double Factor
        {
            get => _factor;
            set
            {
                _factor = value;
                // Fires on every set, even when the new factor equals the old one.
                FactorChanged?.Invoke(this, new FactorChangedEventArgs(_factor));
            }
        }

        /// <summary>
        /// Not cached, so each read walks the element list again and two reads may differ if the
        /// device variable changed in between.
        /// </summary>
        public virtual T[] Value => GetDeviceValue();

        public override object ValueObject
        {
            get => Value;
            set
            {
            }
        }

        protected override string GetValueName()
        {
            // The base raises ValueChanged only when the bound variable reports a property change
            // under this name.
            return nameof(Value);
        }

        protected override void CheckVariableType(ISensorVariable variable)
        {
            if (!(variable is ISensorVariable<IEnumerable<ISensorVariable>>))
            {
                throw new InvalidDeviceModelException("Variable type not supported for ArrayParameter");
            }
        }

        private T[] GetDeviceValue()
        {
            var value = Variable;
            if (value == null)
            {
                // With no bound variable the result is null, not an empty array.
                return null;
            }

            // Elements that are not ISensorVariable<T> become default(T) instead of throwing, so
            // the count and order are kept: with T = int, a list holding an int variable of 5 and
            // a bool variable gives [5, 0].
            return value.Value.Select(variable => variable is ISensorVariable<T> v ? v.Value : default).ToArray();
        }
    }
}
