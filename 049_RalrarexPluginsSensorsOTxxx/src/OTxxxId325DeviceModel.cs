/*
 * Device model for the Id325 variant built on OT200DeviceModelBase that adds a voltage analog
 * output. It takes its distance range from the analog output minimum process value parameter
 * instead of the SSC1 set point. It attaches both analog output process value parameters with a
 * 0.1 factor. The analog output addition uses the same 0.1 X factor, so the parameters and the
 * addition scale process values alike.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.OTxxx.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx
{
	/// <summary>
	/// Levels device model.
	/// </summary>
	public class OTxxxId325DeviceModel : OT200DeviceModelBase
	{
		/// <summary>
		/// Constructor with DI.
		/// </summary>
		public OTxxxId325DeviceModel (ISensor sensor, IVariableSyncManager variableSyncManager, IDeviceCommandFactory deviceCommandFactory,
			IBuilderContainer builderContainer)
			: base (sensor, variableSyncManager, deviceCommandFactory, builderContainer)
		{
		}

		/// <inheritdoc />
		public override (double min, double max) GetDistanceRange ()
		{
			// Overrides the base lookup, so the distance range here follows the analog output
			// minimum process value parameter's limiter and not the SSC1 set point.
			var parameter = GetParameter<IAnalogOutputMinProcessValueParameter> ();
			return (parameter.Limiter.Min, parameter.Limiter.Max);
		}

		/// <inheritdoc />
		protected override void AttachParameters ()
		{
			// The base call runs first so the parameters from OT200DeviceModelBase stay attached
			// before the two analog output parameters are added.
			base.AttachParameters ();

			// add factor to teach parameters
			AttachParameter<AnalogOutputMinProcessValueParameter> ().WithFactor (0.1);
			// The maximum gets the same 0.1 factor as the minimum, so both ends of the analog
			// range are scaled alike.
			AttachParameter<AnalogOutputMaxProcessValueParameter> ().WithFactor (0.1);
		}

		/// <inheritdoc />
		protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions ()
		{
			// Process limits are 0 to 2500 and the output value spans 0 to 10 volts. Alarm mode
			// freeze is off, and the 0.1 X factor matches the factor on the teach parameters
			// above.
			var limiterDescription = new AnalogOutputLimitDescription
			{
				ProcessMaxLimit = 2500,
				ProcessMinLimit = 0,
				ValueMaxLimit = 10,
				ValueMinLimit = 0
			};
			// analog output addition
			var analogOutputAddition
				= new AnalogOutputAddition (Unit.Volt, limiterDescription, withAlarmModeFreeze: false, outputXFactor: 0.1);

			// The analog output is the only addition this model supplies, with no static teach or
			// set point 2 addition.
			return new IDeviceModelAddition []
			{
				analogOutputAddition
			};
		}
	}
}
