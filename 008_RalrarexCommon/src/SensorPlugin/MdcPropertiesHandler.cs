/*
 * Writes preset values onto properties of a Caliburn.Micro PropertyChangedBase object, depending
 * on which state of an MDC source parameter is active. Callers register values for each state flag
 * with DefinePropertyForState. When the parameter raises ValueChanged, or when TriggerUpdate is
 * called, the first registered state set whose flag the parameter reports as active is copied onto
 * the object by reflection. TriggerUpdate sets a flag that mutes the event path while it refreshes
 * the parameter, then applies the values once itself. Dispose detaches from the parameter's event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Common.SensorPlugin
{
    public class MdcSourcePropertiesHandler : IDisposable
    {
        private readonly PropertyChangedBase _classWithProps;
        private readonly Type _classWithPropsType;
        private readonly IMdcSourceParameter _mdcSourceParameter;
        /// <summary>
        /// True only inside TriggerUpdate, so a ValueChanged raised by the parameter refresh does
        /// not apply the values a second time.
        /// </summary>
        private bool _isOnManualUpdate;
        /// <summary>
        /// Kept in registration order. When several flags are active at once, the one defined
        /// earliest wins.
        /// </summary>
        private readonly List<MdcSourceDependentProperties> _mdcDependentProperties = new List<MdcSourceDependentProperties>();

        public MdcSourcePropertiesHandler(PropertyChangedBase classWithProps, IMdcSourceParameter mdcSourceParameter)
        {
            _mdcSourceParameter = mdcSourceParameter;
            _classWithProps = classWithProps;
            _classWithPropsType = _classWithProps.GetType();

            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
        }

        public void Dispose()
        {
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
        }

        public void DefinePropertyForState(Enum requiredMdcState, string propertyName, object value)
        {
            // Flags match through Enum.Equals, which needs the same enum type and value. Defining
            // a property name twice for the same flag makes the dictionary Add throw
            // ArgumentException.
            var existingProps = _mdcDependentProperties.FirstOrDefault(props => props.RequiredStateFlag.Equals(requiredMdcState));

            if (existingProps != null)
            {
                existingProps.AddProperty(propertyName, value);
                return;
            }

            var mdcDependentProperties = new MdcSourceDependentProperties(requiredMdcState);
            mdcDependentProperties.AddProperty(propertyName, value);
            _mdcDependentProperties.Add(mdcDependentProperties);
        }

        public void TriggerUpdate()
        {
            _isOnManualUpdate = true;
            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
            UpdateActiveSourceStateProperties();
            _isOnManualUpdate = false;
        }

        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (!_isOnManualUpdate)
            {
                UpdateActiveSourceStateProperties();
            }
        }

        private void UpdateActiveSourceStateProperties()
        {
            // When no registered state is active this is null, and the object is left untouched.
            var activeProperties =
                _mdcDependentProperties.FirstOrDefault(
                    variant => _mdcSourceParameter.IsStateActive(variant.RequiredStateFlag))?.GetProperties();

            if (activeProperties == null)
                return;

            foreach (var prop in activeProperties)
            {
                SetValueInClassWithProps(prop.Key, prop.Value);
            }
        }

        private void SetValueInClassWithProps(string propertyName, object value)
        {
            // The property is looked up by name on the object's runtime type, and a name the type
            // lacks throws ArgumentNullException. IConvertible values go through
            // Convert.ChangeType with invariant culture: an int 5 becomes 5.0 for a double
            // property, and the string "1.5" becomes 1.5. Null and other values are set as they
            // are.
            var mdcSourceProperty = _classWithPropsType.GetProperty(propertyName) ?? throw new ArgumentNullException();
            var isConvertable = value is IConvertible;

            if (isConvertable)
            {
                var convertedValue = Convert.ChangeType(value, mdcSourceProperty.PropertyType, CultureInfo.InvariantCulture);
                mdcSourceProperty.SetValue(_classWithProps, convertedValue, null);
            }
            else
            {
                mdcSourceProperty.SetValue(_classWithProps, value, null);
            }
        }
    }

    /// <summary>
    /// One state flag with the property values to apply while it is active; GetProperties hands out
    /// the live dictionary rather than a copy.
    /// </summary>
    public class MdcSourceDependentProperties
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public MdcSourceDependentProperties(Enum requiredStateFlag)
        {
            RequiredStateFlag = requiredStateFlag;
        }

        public Enum RequiredStateFlag { get; }

        public void AddProperty(string key, object value)
        {
            _properties.Add(key, value);
        }

        public Dictionary<string, object> GetProperties()
        {
            return _properties;
        }
    }
}
