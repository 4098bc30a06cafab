/*
 * Abstract base for PTxx device models, on top of DeviceModelBase. It holds a calibration
 * parameter collection that subclasses fill, as the 0x0F22 flex model does in
 * AttachParameterCollections. It also provides a default measurement range that subclasses may
 * override, a helper that builds Celsius calibration float parameters, and a static mapping from
 * display states to temperature units.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Conversion;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PTxx.Parameters;

namespace Ralrarex.Plugins.Sensors.PTxx
{
    public abstract class PTxxDeviceModelBase : DeviceModelBase
    {
        /// <summary>
        /// Set only by subclasses; it stays null until a subclass assigns it.
        /// </summary>
        public ParameterCollection CalibrationParameters { get; protected set; }
        /// <summary>
        /// Defaults to true; the 0x0F22 flex model overrides it to return false.
        /// </summary>
        public virtual bool DeviceDoesTemperatureParameterConversion => true;
        /// <summary>
        /// Scaling constant: a value of 20 multiplied by it gives 0.02.
        /// </summary>
        public const double AmpereValueScaleFactor = 0.001;

        protected PTxxDeviceModelBase(IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(variableSyncManager, deviceCommandFactory, builderContainer) { }

        protected PTxxDeviceModelBase(ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer) { }

        /// <summary>
        /// Default range ends are -60 and 500; both methods are virtual so a model can report its
        /// own limits.
        /// </summary>
        public virtual float GetMeasurementRangeMin() => -60f;
        public virtual float GetMeasurementRangeMax() => 500f;

        /// <summary>
        /// Builds a float parameter in Celsius with one decimal, takes its unit-providing parameter
        /// from the model's current TemperatureUnitPropertyProvidingParameter via GetParameter, and
        /// returns what AddItem gives back after adding it to the model. The decorator factory may
        /// be left null.
        /// </summary>
        protected IDeviceParameter CreateCalibrationFloatParameter(string id, int subIndex, IVariableDecoratorFactory decoratorFactory = null)
        {
            var parameter = new FloatParameter(id, subIndex)
            {
                UnitProvidingParameter = GetParameter<TemperatureUnitPropertyProvidingParameter>(),
                VariableDecoratorFactory = decoratorFactory,
                Unit = Unit.Celsius,
                NumberFormat = NumberFormat.OneDecimal
            };

            return AddItem(parameter);
        }

        /// <summary>
        /// Celsius, Fahrenheit and Kelvin display states map to their units. Any other state of
        /// that enum, an enum of another type, or null falls through to Unit.None.
        /// </summary>
        public static Unit DisplayStateToUnit(System.Enum displayState)
        {
            if (displayState is DisplayControlValueParameter.States state)
            {
                return state switch
                {
                    DisplayControlValueParameter.States.TemperatureCelsius => Unit.Celsius,
                    DisplayControlValueParameter.States.TemperatureFahrenheit => Unit.Fahrenheit,
                    DisplayControlValueParameter.States.TemperatureKelvin => Unit.Kelvin,
                    _ => Unit.None
                };
            }

            return Unit.None;
        }
    }
}
