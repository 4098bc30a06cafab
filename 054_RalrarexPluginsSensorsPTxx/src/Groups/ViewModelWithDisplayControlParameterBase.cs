/*
 * Base class for view models that react to a device's display control value parameter. The
 * constructor takes that parameter from the device model and subscribes to its changes. Each
 * change, and each explicit UpdateDisplayControlParameter call, reaches the abstract
 * DisplayControlParameterUpdated. Subclasses call the update themselves when constructed to get
 * the initial state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups
{
	public abstract class ViewModelWithDisplayControlParameterBase : Screen, IDisposable
	{
		private readonly IDisplayControlValueParameter _displayControlParameter;

		protected ViewModelWithDisplayControlParameterBase(IDeviceModel deviceModel)
		{
			// Requires the device model to implement this IParameterContainer, or the cast throws.
			_displayControlParameter = ((Common.SensorPlugin.DeviceLayer.DeviceModel.IParameterContainer)deviceModel).GetParameter<DisplayControlValueParameter>();
			_displayControlParameter.ValueChanged += DisplayControlParameterOnValueChanged;
		}

		public virtual void Dispose()
		{
			_displayControlParameter.ValueChanged -= DisplayControlParameterOnValueChanged;
		}

		/// <summary>
		/// Not called from this constructor. Subclasses invoke it once their own fields are set.
		/// </summary>
		protected void UpdateDisplayControlParameter()
		{
			DisplayControlParameterUpdated(_displayControlParameter);
		}

		/// <summary>
		/// The event arguments are ignored. The handler always rereads the whole parameter.
		/// </summary>
		private void DisplayControlParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
		{
			UpdateDisplayControlParameter();
		}

		protected abstract void DisplayControlParameterUpdated(IDisplayControlValueParameter displayControlParameter);
	}
}
