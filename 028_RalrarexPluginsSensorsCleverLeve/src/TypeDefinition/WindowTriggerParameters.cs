/*
 * Gathers the window trigger parameters of one output switch from a device model and exposes a
 * view model factory for each. These are the window minimum and maximum, hysteresis, damping time
 * and an optional remote teach setting. SetParameters picks the Switch1 or Switch2 parameter
 * types. Only the remote teach parameter is guarded by HasParameter, so it stays null on models
 * that lack it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;


namespace Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition
{
	public class WindowTriggerParameters : TriggerParametersBase
	{
		/// <summary>
		/// Accepts any DeviceModelBase, whereas the adaptive variant requires a
		/// CleverLevelDeviceModelBase.
		/// </summary>
		public WindowTriggerParameters(Switches switchType, DeviceModelBase deviceModel)
			: base(switchType, deviceModel)
		{
		}

		private ISwitchRemoteTeachParameter RemoteTeachParameter { get; set; }

		private ISwitchTriggerParameter MinTriggerParameter { get; set; }

		private ISwitchTriggerParameter MaxTriggerParameter { get; set; }

		private IHysteresisLongParameter Hysteresis { get; set; }

		private IDampingTimeValueParameter Damping { get; set; }

		public DeviceGroupTextAndTextBoxViewModel CreateMinTriggerVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(MinTriggerParameter);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateMaxTriggerVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(MaxTriggerParameter);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateHysteresisVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(Hysteresis);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateDampingVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(Damping);
		}

		/// <summary>
		/// Constructs the combo box view model directly rather than through a base helper, passing
		/// RemoteTeachParameter even when it was never assigned.
		/// </summary>
		public DeviceGroupTextAndComboBoxViewModel CreateRemoteTechVm()
		{
			return new DeviceGroupTextAndComboBoxViewModel(RemoteTeachParameter);
		}

		/// <summary>
		/// Values other than Switch1 and Switch2 match no case and assign nothing.
		/// </summary>
		protected override void SetParameters(Switches switchType)
		{
			switch (switchType)
			{
				case Switches.Switch1:
					if (DeviceModel.HasParameter<Switch1RemoteTeachParameter>())
					{
						RemoteTeachParameter = DeviceModel.GetParameter<Switch1RemoteTeachParameter>();
					}

					// Window limits, hysteresis and damping are fetched without a HasParameter
					// check, so the device model must define them for the chosen switch.
					MinTriggerParameter = DeviceModel.GetParameter<Switch1WindowMinParameter>();
					MaxTriggerParameter = DeviceModel.GetParameter<Switch1WindowMaxParameter>();
					Hysteresis = DeviceModel.GetParameter<Switch1HysteresisParameter>();
					Damping = DeviceModel.GetParameter<Switch1DampingTimeParameter>();
					break;
				case Switches.Switch2:
					if (DeviceModel.HasParameter<Switch2RemoteTeachParameter>())
					{
						RemoteTeachParameter = DeviceModel.GetParameter<Switch2RemoteTeachParameter>();
					}

					MinTriggerParameter = DeviceModel.GetParameter<Switch2WindowMinParameter>();
					MaxTriggerParameter = DeviceModel.GetParameter<Switch2WindowMaxParameter>();
					Hysteresis = DeviceModel.GetParameter<Switch2HysteresisParameter>();
					Damping = DeviceModel.GetParameter<Switch2DampingTimeParameter>();
					break;
			}
		}
	}
}
