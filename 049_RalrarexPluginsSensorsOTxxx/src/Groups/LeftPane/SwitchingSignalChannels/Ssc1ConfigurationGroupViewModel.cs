/*
 * Builds the configuration panel for switching signal channel 1. It first gathers the channel's
 * parameters and its counter-reset command from the device model into a ParameterSet. It then
 * pairs that set with help ids in an SscConfigurationGroupArguments. For each teach command the
 * device model reports as attached, it adds a teach action and, in some cases, button labels. The
 * actions are lambdas that look up their command from DeviceModel only when they run, so nothing
 * is sent to the device during setup.
 */
using Autofac;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Plugins.Sensors.OTxxx.GroupComponents;
using Ralrarex.Plugins.Sensors.OTxxx.Help;
using Ralrarex.Plugins.Sensors.OTxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.SscCounters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
using Ssc1TeachPointOffsetParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Ssc1TeachPointOffsetParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.SwitchingSignalChannels
{
	/// <summary>
	/// Channel 1 panel. DeviceModel, SendStaticTeachCommand and InitializeGroupComponentsWith are
	/// inherited from the generic base, which is typed to OTxxxDeviceModelBase.
	/// </summary>
	public class Ssc1ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<OTxxxDeviceModelBase>
	{
		/// <summary>
		/// Kept only so it can be handed to the teach helpers built in
		/// InitializeDeviceGroupComponents.
		/// </summary>
		private readonly ICoreServices _coreServices;

		/// <summary>
		/// The device model manager and help-tip allocator go straight to the base; only the core
		/// services are stored here.
		/// </summary>
		public Ssc1ConfigurationGroupViewModel(
			IDeviceModelManager deviceModelManager,
			ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator)
			: base(deviceModelManager, helpTipServiceAllocator)
		{
			_coreServices = coreServices;
		}

		/// <summary>
		/// The title comes from the shared group title table, not from the connected device.
		/// </summary>
		public override string DisplayName => Common.SensorPlugin.TitleTemplates.GroupTitles.SwitchingSignalChannel1;

		/// <summary>
		/// The group is shown only next to the Ssc1 monitoring or Ssc1 parametrization document;
		/// the item argument is never consulted.
		/// </summary>
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
			doc is Ssc1MonitoringDocViewModel ||
			doc is Ssc1ParametrizationDocViewModel;

		/// <summary>
		/// Every step reads DeviceModel, so the base must have a device model available before it
		/// calls this.
		/// </summary>
		protected override void InitializeDeviceGroupComponents()
		{
			// These lookups run unconditionally, so each of them must exist on the device model.
			// The teach state lookup uses the same interface type as the Ssc2 panel.
			var parameterSet = new ParameterSet
			{
				SscXSetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>(),
				SscXPolarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>(),
				SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>(),
				SscXHysteresisWidthParameter = DeviceModel.GetParameter<Ssc1HysteresisWidthParameter>(),
				SscXReleaseDelayParameter = DeviceModel.GetParameter<Ssc1ReleaseDelayParameter>(),
				SscXResponseDelayParameter = DeviceModel.GetParameter<Ssc1ResponseDelayParameter>(),
				SscXPulseDurationParameter = DeviceModel.GetParameter<Ssc1PulseDurationParameter>(),
				SscXPulseDurationModeParameter = DeviceModel.GetParameter<Ssc1PulseDurationModeParameter>(),
				SscXCounterResetCommand = DeviceModel.GetCommand<Ssc1CounterResetCommand>(),
				TeachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>(),
				TeachPointOffsetParameter = DeviceModel.GetParameter<Ssc1TeachPointOffsetParameter>(),
			};
			// Hysteresis alignment and the second set point are optional. When they are not
			// attached, the matching ParameterSet properties stay at their default.
			if (DeviceModel.IsParameterAttached<Ssc1HysteresisAlignmentModeParameter>())
				parameterSet.SscXHysteresisParameter = DeviceModel.GetParameter<Ssc1HysteresisAlignmentModeParameter>();
			if (DeviceModel.IsParameterAttached<Ssc1SetPoint2Parameter>())
				parameterSet.SscXSetPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();

			// Help ids come from this plugin's HelpIds table and are identical for both channels.
			var helpIdSet = new Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration.HelpIdSet
			{
				SwitchModes = HelpIds.SwitchModes,
				Polarity = HelpIds.Polarity,
				TimeFilter = HelpIds.TimeFilter,
				Hysteresis = HelpIds.Hysteresis
			};
			// Collects everything the base needs; the optional teach actions and labels are filled
			// in below.
			var arguments =
				new SscConfigurationGroupArguments<OTxxxDeviceModelBase>(DeviceModel, parameterSet, helpIdSet);

			// Presence is checked with the concrete command type, but the action resolves the
			// interface type when it is clicked.
			if (DeviceModel.IsCommandAttached<StaticTeachSetPoint1Command>())
			{
				// The command is fetched again on every click, and the Ssc1 state tells the sender
				// which channel the teach is for.
				arguments.StaticTeachSp1Action = () => SendStaticTeachCommand(DeviceModel.GetCommand<IStaticTeachSetPoint1Command>(), TeachChannelSelectionParameter.States.Ssc1);
				// Both static labels take the command's title here, but the dynamic-teach block
				// further down can overwrite them.
				arguments.TextButtonSetPointStatic = DeviceModel.GetCommand<StaticTeachSetPoint1Command>().Title;
				arguments.TextButtonSetPoint1Static = DeviceModel.GetCommand<StaticTeachSetPoint1Command>().Title;
			}

			// Set point 2 static teach is wired separately; it sets only the SP2 label.
			if (DeviceModel.IsCommandAttached<StaticTeachSetPoint2Command>())
			{
				arguments.StaticTeachSp2Action = () => SendStaticTeachCommand(DeviceModel.GetCommand<IStaticTeachSetPoint2Command>(), TeachChannelSelectionParameter.States.Ssc1);
				arguments.TextButtonSetPoint2Static = DeviceModel.GetCommand<StaticTeachSetPoint2Command>().Title;
			}

			// Two-point teach for set point 1 appears only if both teach-point commands exist,
			// since one step alone would be unusable.
			if (DeviceModel.IsCommandAttached<TeachSp1Tp1Command>() && DeviceModel.IsCommandAttached<TeachSp1Tp2Command>())
			{
				// One helper is shared by both steps of this set point, so step 2 runs through the
				// same helper object as step 1. The teach state parameter and the apply command
				// are fetched now, not at click time.
				var twoPointTeachHelper = new TwoPointTeachHelper(_coreServices, DeviceModel.GetParameter<ITeachStateParameter>(), DeviceModel.GetCommand<ApplyTeachCommand>());
				arguments.TeachSetPoint1Tp1Action = () => twoPointTeachHelper.TryTeachTwoPoint1(DeviceModel.GetCommand<TeachSp1Tp1Command>());
				arguments.TeachSetPoint1Tp2Action = () => twoPointTeachHelper.TryTeachTwoPoint2(DeviceModel.GetCommand<TeachSp1Tp2Command>());
			}

			// Set point 2 gets its own helper, separate from the one for set point 1.
			if (DeviceModel.IsCommandAttached<TeachSp2Tp1Command>() && DeviceModel.IsCommandAttached<TeachSp2Tp2Command>())
			{
				var twoPointTeachHelper = new TwoPointTeachHelper(_coreServices, DeviceModel.GetParameter<ITeachStateParameter>(), DeviceModel.GetCommand<ApplyTeachCommand>());
				arguments.TeachSetPoint2Tp1Action = () => twoPointTeachHelper.TryTeachTwoPoint1(DeviceModel.GetCommand<TeachSp2Tp1Command>());
				arguments.TeachSetPoint2Tp2Action = () => twoPointTeachHelper.TryTeachTwoPoint2(DeviceModel.GetCommand<TeachSp2Tp2Command>());
			}

			// This block runs after the static blocks, so when dynamic teach exists its fixed
			// texts replace any command titles set above. For example, a device with both the
			// static SP1 command and the dynamic SP1 start command ends up showing "Teach SP1
			// static".
			if (DeviceModel.IsCommandAttached<DynamicTeachSp1StartCommand>())
			{
				// The helper is bound to channel 1 through the Ssc1 state.
				var startDynamicTeachSp1TeachHelper = new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc1, _coreServices);
				arguments.DynamicTeachSp1StartAction = () => startDynamicTeachSp1TeachHelper.TryStartDynamicTeach(DeviceModel.GetCommand<DynamicTeachSp1StartCommand>());
				arguments.TextButtonSetPointStatic = "Teach SP1 static";
				arguments.TextButtonSetPoint1Static = "Teach SP1 static";
				arguments.TextButtonSetPoint2Static = "Teach SP2 static";
			}

			// Start and stop each build their own helper, so the two actions share no helper
			// object.
			if (DeviceModel.IsCommandAttached<DynamicTeachSp1StopCommand>())
			{
				var stopDynamicTeachSp1TeachHelper = new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc1, _coreServices);
				arguments.DynamicTeachSp1StopAction = () => stopDynamicTeachSp1TeachHelper.TryStopDynamicTeach(DeviceModel.GetCommand<DynamicTeachSp1StopCommand>());
			}

			// Set point 2 dynamic teach is detected through interface types, whereas set point 1
			// checks concrete types.
			if (DeviceModel.IsCommandAttached<IDynamicTeachSp2StartCommand>())
			{
				var startDynamicTeachSp2TeachHelper = new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc1, _coreServices);
				arguments.DynamicTeachSp2StartAction = () => startDynamicTeachSp2TeachHelper.TryStartDynamicTeach(DeviceModel.GetCommand<IDynamicTeachSp2StartCommand>());
			}

			if (DeviceModel.IsCommandAttached<IDynamicTeachSp2StopCommand>())
			{
				var stopDynamicTeachSp2TeachHelper = new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc1, _coreServices);
				arguments.DynamicTeachSp2StopAction = () => stopDynamicTeachSp2TeachHelper.TryStopDynamicTeach(DeviceModel.GetCommand<IDynamicTeachSp2StopCommand>());
			}

			// This call must come last so the arguments already hold every action and label
			// assigned above.
			InitializeGroupComponentsWith(arguments);
		}
	}
}
