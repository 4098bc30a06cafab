/*
 * Shows the live measured temperature and output current of a device. In the constructor it
 * subscribes to the measurement and output current signals and copies each scaled value into a
 * displayed value model. The base class reports changes to the display control parameter, which
 * set the measurement's unit. Dispose removes both signal handlers before the base removes its
 * own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.RightPane.MeasurementValue
{
	public class MeasurementValueViewModel : ViewModelWithDisplayControlParameterBase
	{
		private readonly INumericSignal _measurementSignal;
		private readonly INumericSignal _outputCurrentSignal;

		/// <summary>
		/// Starts in Celsius with two decimals. DisplayControlParameterUpdated later replaces the
		/// unit.
		/// </summary>
		public DisplayedValueViewModel MeasurementVm { get; } = new DisplayedValueViewModel(Common.Utils.Unit.Celsius, Common.Utils.NumberFormat.TwoDecimal, 1d);

		/// <summary>
		/// The output current is shown in milliamperes with three decimals. Its unit is never
		/// changed here.
		/// </summary>
		public DisplayedValueViewModel OutputVm { get; } = new DisplayedValueViewModel(Common.Utils.Unit.Milliampere, Common.Utils.NumberFormat.ThreeDecimal, 0.001);

		public MeasurementValueViewModel(IDeviceModel deviceModel) : base(deviceModel)
		{
			_measurementSignal = deviceModel.GetSignal<IMeasurementValueSignal>();
			_measurementSignal.Signaled += MeasurementSignal_Signaled;
			_outputCurrentSignal = deviceModel.GetSignal<IOutputCurrentSignal>();
			_outputCurrentSignal.Signaled += OutputCurrentSignal_Signaled;
			// Called after both subscriptions so the measurement unit reflects the current display
			// state before any change event arrives.
			UpdateDisplayControlParameter();
		}

		public override void Dispose()
		{
			// Both handlers must be removed here, or the signals would keep this view model alive
			// after disposal.
			_measurementSignal.Signaled -= MeasurementSignal_Signaled;
			_outputCurrentSignal.Signaled -= OutputCurrentSignal_Signaled;
			base.Dispose();
		}

		protected override void DisplayControlParameterUpdated(IDisplayControlValueParameter displayControlParameter)
		{
			// Maps the display state flag that the device reports to a temperature unit.
			MeasurementVm.Unit = PTxxDeviceModelBase.DisplayStateToUnit(displayControlParameter.ActualDeviceState.Flag);
		}

		private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
		{
			// Only the unit follows the display state. The scaled value is passed on as received.
			MeasurementVm.LastValue = e.ScaledValue;
		}

		private void OutputCurrentSignal_Signaled(object sender, NumericSignaledEventArgs e)
		{
			OutputVm.LastValue = e.ScaledValue;
		}
	}
}
