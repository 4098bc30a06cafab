/*
 * Collects the device parameters that set up adaptive switching for one output switch and turns
 * each into a view model for an editing panel. SetParameters looks up either the Switch1 or the
 * Switch2 family of parameter types on DeviceModel, so one class serves both switches. The
 * Create...Vm methods then wrap the stored parameter in a combo box, text box, toggle switch or
 * text-and-combo-box view model. Trigger type, both set points and adaptive damping are fetched
 * unconditionally. Advanced mode, start level, distance, advanced setup and stable detection are
 * fetched only when the device model reports them, and otherwise stay null.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;


namespace Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition
{
	public class AdaptiveTriggerParameters : TriggerParametersBase
	{
		public AdaptiveTriggerParameters(Switches switchType, CleverLevelDeviceModelBase deviceModel)
			: base(switchType, deviceModel)
		{
		}

		/// <summary>
		/// Public with a public setter, unlike the switch point properties, so callers can read or
		/// replace the trigger type parameter directly.
		/// </summary>
		public ILongParameter TriggerType { get; set; }

		/// <summary>
		/// Also public and settable; it stays null when the device model has no advanced setup
		/// parameter for the chosen switch.
		/// </summary>
		public IAdaptiveAdvancedSetupParameter AdvancedSetup { get; set; }

		private ISwitchPointAdaptiveParameter LowPoint { get; set; }

		private ISwitchPointAdaptiveParameter HighPoint { get; set; }

		private ISwitchPointAdaptiveParameter Damping { get; set; }

		private ISwitchPointAdaptiveParameter StartLevel { get; set; }

		private ISwitchPointAdaptiveParameter Distance { get; set; }

		/// <summary>
		/// Stays null when the device model has no advanced mode parameter for the chosen switch,
		/// and CreateAdvancedVm then passes that null on.
		/// </summary>
		private ILongParameter Advanced{ get; set; }
		
		private IStableDetectionAdaptive StableDetectionAdaptive { get; set; }

		public DeviceGroupComboBoxViewModel CreateTriggerModeVm()
		{
			return CreateDeviceGroupComboBoxVm(TriggerType);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateLowPointVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(LowPoint);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateHighPointVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(HighPoint);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateDampingVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(Damping);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateDistanceVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(Distance);
		}

		public DeviceGroupTextAndTextBoxViewModel CreateStartLevelVm()
		{
			return CreateDeviceGroupTextAndTextBoxVm(StartLevel);
		}

		public DeviceGroupComboBoxViewModel CreateAdvancedVm()
		{
			return CreateDeviceGroupComboBoxVm(Advanced);
		}

		/// <summary>
		/// Built with the view model's own constructor instead of a base helper, passing
		/// AdvancedSetup even if it was never assigned.
		/// </summary>
		public DeviceGroupTextAndToggleSwitchViewModel CreateAdvancedSetupVm()
		{
			return new DeviceGroupTextAndToggleSwitchViewModel(AdvancedSetup);
		}

		/// <summary>
		/// Built directly like CreateAdvancedSetupVm; StableDetectionAdaptive is null on device
		/// models without the stable detection parameter.
		/// </summary>
		public DeviceGroupTextAndComboBoxViewModel CreateStableDetectionAdaptiveVm()
		{
			return new DeviceGroupTextAndComboBoxViewModel(StableDetectionAdaptive);
		}

		/// <summary>
		/// Maps the switch to its parameter types. Any Switches value other than Switch1 or Switch2
		/// matches no case and assigns nothing.
		/// </summary>
		protected override void SetParameters(Switches switchType)
		{
			switch (switchType)
			{
				case Switches.Switch1:
					TriggerType = DeviceModel.GetParameter<Switch1TriggerTypeParameter>();
					LowPoint = DeviceModel.GetParameter<Switch1AdaptiveSetPoint1Parameter>();
					HighPoint = DeviceModel.GetParameter<Switch1AdaptiveSetPoint2Parameter>();
					Damping = DeviceModel.GetParameter<Switch1DampingAdaptiveParameter>();
					// Optional parameters are checked with HasParameter before GetParameter, so
					// only those present on this device model are fetched and absent ones leave
					// their property unassigned.
					if (DeviceModel.HasParameter<Switch1AdvancedModeParameter>())
					{
						Advanced = DeviceModel.GetParameter<Switch1AdvancedModeParameter>();
					}

					if (DeviceModel.HasParameter<Switch1AdaptiveTriggerStartLevel>())
					{
						StartLevel = DeviceModel.GetParameter<Switch1AdaptiveTriggerStartLevel>();
					}

					if (DeviceModel.HasParameter<Switch1AdaptiveTriggerDistance>())
					{
						Distance = DeviceModel.GetParameter<Switch1AdaptiveTriggerDistance>();
					}

					if (DeviceModel.HasParameter<Switch1AdaptiveAdvancedSetupParameter>())
					{
						AdvancedSetup = DeviceModel.GetParameter<Switch1AdaptiveAdvancedSetupParameter>();
					}
					if (DeviceModel.HasParameter<Switch1StableDetectionAdaptive>())
					{
						StableDetectionAdaptive = DeviceModel.GetParameter<Switch1StableDetectionAdaptive>();
					}

					break;

				// Same lookups and optional checks as Switch1, using the Switch2 parameter types.
				case Switches.Switch2:
					TriggerType = DeviceModel.GetParameter<Switch2TriggerTypeParameter>();
					LowPoint = DeviceModel.GetParameter<Switch2AdaptiveSetPoint1Parameter>();
					HighPoint = DeviceModel.GetParameter<Switch2AdaptiveSetPoint2Parameter>();
					Damping = DeviceModel.GetParameter<Switch2DampingAdaptiveParameter>();
					if (DeviceModel.HasParameter<Switch2AdvancedModeParameter>())
					{
						Advanced = DeviceModel.GetParameter<Switch2AdvancedModeParameter>();
					}

					if (DeviceModel.HasParameter<Switch2AdaptiveTriggerStartLevel>())
					{
						StartLevel = DeviceModel.GetParameter<Switch2AdaptiveTriggerStartLevel>();
					}

					if (DeviceModel.HasParameter<Switch2AdaptiveTriggerDistance>())
					{
						Distance = DeviceModel.GetParameter<Switch2AdaptiveTriggerDistance>();
					}

					if (DeviceModel.HasParameter<Switch2AdaptiveAdvancedSetupParameter>())
					{
						AdvancedSetup = DeviceModel.GetParameter<Switch2AdaptiveAdvancedSetupParameter>();
					}

					if (DeviceModel.HasParameter<Switch2StableDetectionAdaptive>())
					{
						StableDetectionAdaptive = DeviceModel.GetParameter<Switch2StableDetectionAdaptive>();
					}
					break;
			}
		}
	}
}
