/*
 * Builds the configuration panel for switching signal channel 2, following the same steps as the
 * channel 1 panel but with Ssc2 parameter types and the Ssc2 channel state. Required channel
 * parameters are read into a ParameterSet, and the optional ones are added only when attached.
 * Each teach action is added only when its command is present, and each action fetches its command
 * from DeviceModel at click time. The finished arguments are handed to the base as the final step.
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
using Ssc2TeachPointOffsetParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Ssc2TeachPointOffsetParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.LeftPane.SwitchingSignalChannels
{
	/// <summary>
	/// Channel 2 panel built on the shared SSC configuration base for OTxxx device models.
	/// </summary>
	public class Ssc2ConfigurationGroupViewModel : SscConfigurationGroupBaseViewModel<OTxxxDeviceModelBase>
	{
		/// <summary>
		/// Used only as a constructor argument for the two-point and set-point teach helpers.
		/// </summary>
		private readonly ICoreServices _coreServices;

		/// <summary>
		/// Apart from storing the core services, all setup is left to the base constructor.
		/// </summary>
		public Ssc2ConfigurationGroupViewModel(
			IDeviceModelManager deviceModelManager,
			ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator)
			: base(deviceModelManager, helpTipServiceAllocator)
		{
			_coreServices = coreServices;
		}

		/// <summary>
		/// The channel 2 title comes from the common group title table.
		/// </summary>
		public override string DisplayName => Common.SensorPlugin.TitleTemplates.GroupTitles.SwitchingSignalChannel2;

		/// <summary>
		/// Matches only the Ssc2 monitoring and Ssc2 parametrization documents; the item parameter
		/// plays no part in the result.
		/// </summary>
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
			doc is Ssc2MonitoringDocViewModel ||
			doc is Ssc2ParametrizationDocViewModel;

		/// <summary>
		/// Rebuilds the panel's arguments from the current DeviceModel, then passes them to the
		/// base.
		/// </summary>
		protected override void InitializeDeviceGroupComponents()
		{
			// Every entry here is fetched without a presence check, so the device model has to
			// supply all of them for channel 2.
			var parameterSet = new ParameterSet
			{
				SscXSetPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>(),
				SscXPolarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>(),
				SscXSwitchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>(),
				SscXHysteresisWidthParameter = DeviceModel.GetParameter<Ssc2HysteresisWidthParameter>(),
				SscXReleaseDelayParameter = DeviceModel.GetParameter<Ssc2ReleaseDelayParameter>(),
				SscXResponseDelayParameter = DeviceModel.GetParameter<Ssc2ResponseDelayParameter>(),
				SscXPulseDurationParameter = DeviceModel.GetParameter<Ssc2PulseDurationParameter>(),
				SscXPulseDurationModeParameter = DeviceModel.GetParameter<Ssc2PulseDurationModeParameter>(),
				SscXCounterResetCommand = DeviceModel.GetCommand<Ssc2CounterResetCommand>(),
				TeachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>(),
				TeachPointOffsetParameter = DeviceModel.GetParameter<Ssc2TeachPointOffsetParameter>(),
			};
			// Without hysteresis alignment or a second set point, those two ParameterSet
			// properties are simply left unassigned.
			if (DeviceModel.IsParameterAttached<Ssc2HysteresisAlignmentModeParameter>())
				parameterSet.SscXHysteresisParameter = DeviceModel.GetParameter<Ssc2HysteresisAlignmentModeParameter>();
			if (DeviceModel.IsParameterAttached<Ssc2SetPoint2Parameter>())
				parameterSet.SscXSetPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();

			// These help ids match the ones used by the channel 1 panel.
			var helpIdSet = new Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration.HelpIdSet
			{
				SwitchModes = HelpIds.SwitchModes,
				Polarity = HelpIds.Polarity,
				TimeFilter = HelpIds.TimeFilter,
				Hysteresis = HelpIds.Hysteresis
			};
			// The argument object starts with only the parameters and help ids; the optional
			// blocks below add to it.
			var arguments =
				new SscConfigurationGroupArguments<OTxxxDeviceModelBase>(DeviceModel, parameterSet, helpIdSet);

			// The presence check uses the concrete class, while the click handler asks for the
			// interface.
			if (DeviceModel.IsCommandAttached<StaticTeachSetPoint1Command>())
			{
				// The Ssc2 state tells the base sender which channel is being taught.
				arguments.StaticTeachSp1Action = () => SendStaticTeachCommand(DeviceModel.GetCommand<IStaticTeachSetPoint1Command>(),
					TeachChannelSelectionParameter.States.Ssc2);
				// Static titles are only provisional labels; a dynamic SP1 start command found
				// later overwrites them.
				arguments.TextButtonSetPointStatic = DeviceModel.GetCommand<StaticTeachSetPoint1Command>().Title;
				arguments.TextButtonSetPoint1Static = DeviceModel.GetCommand<StaticTeachSetPoint1Command>().Title;
			}

			if (DeviceModel.IsCommandAttached<StaticTeachSetPoint2Command>())
			{
				// The SP2 static action is also tagged with channel 2.
				arguments.StaticTeachSp2Action = () => SendStaticTeachCommand(DeviceModel.GetCommand<IStaticTeachSetPoint2Command>(),
					TeachChannelSelectionParameter.States.Ssc2);
				arguments.TextButtonSetPoint2Static = DeviceModel.GetCommand<StaticTeachSetPoint2Command>().Title;
			}

			// Both teach-point commands for set point 1 must be attached; otherwise neither
			// two-point action is offered.
			if (DeviceModel.IsCommandAttached<TeachSp1Tp1Command>() && DeviceModel.IsCommandAttached<TeachSp1Tp2Command>())
			{
				// The same helper instance is captured by both lambdas, so the two teach points
				// pass through one helper object.
				var twoPointTeachHelper = new TwoPointTeachHelper(_coreServices, DeviceModel.GetParameter<ITeachStateParameter>(), DeviceModel.GetCommand<ApplyTeachCommand>());
				arguments.TeachSetPoint1Tp1Action = () => twoPointTeachHelper.TryTeachTwoPoint1(DeviceModel.GetCommand<TeachSp1Tp1Command>());
				arguments.TeachSetPoint1Tp2Action = () => twoPointTeachHelper.TryTeachTwoPoint2(DeviceModel.GetCommand<TeachSp1Tp2Command>());
			}

			// A second, independent helper handles the two-point teach for set point 2.
			if (DeviceModel.IsCommandAttached<TeachSp2Tp1Command>() && DeviceModel.IsCommandAttached<TeachSp2Tp2Command>())
			{
				var twoPointTeachHelper = new TwoPointTeachHelper(_coreServices, DeviceModel.GetParameter<ITeachStateParameter>(), DeviceModel.GetCommand<ApplyTeachCommand>());
				arguments.TeachSetPoint2Tp1Action = () => twoPointTeachHelper.TryTeachTwoPoint1(DeviceModel.GetCommand<TeachSp2Tp1Command>());
				arguments.TeachSetPoint2Tp2Action = () => twoPointTeachHelper.TryTeachTwoPoint2(DeviceModel.GetCommand<TeachSp2Tp2Command>());
			}

			// Placed after the static blocks on purpose: if a device offers both static SP1 teach
			// and dynamic SP1 start, the labels end up as the fixed "Teach SP1 static" and "Teach
			// SP2 static" texts.
			if (DeviceModel.IsCommandAttached<DynamicTeachSp1StartCommand>())
			{
				// The helper is tied to the Ssc2 channel state and is used only by the start
				// action.
				var sscSetPoint1Tp2TeachHelper =
					new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc2, _coreServices);
				arguments.DynamicTeachSp1StartAction = () => sscSetPoint1Tp2TeachHelper.TryStartDynamicTeach(DeviceModel.GetCommand<DynamicTeachSp1StartCommand>());
				arguments.TextButtonSetPointStatic = "Teach SP1 static";
				arguments.TextButtonSetPoint1Static = "Teach SP1 static";
				arguments.TextButtonSetPoint2Static = "Teach SP2 static";
			}

			if (DeviceModel.IsCommandAttached<DynamicTeachSp1StopCommand>())
			{
				// The stop action uses a new helper rather than reusing the one from the start
				// action.
				var sscSetPoint1Tp2TeachHelper =
					new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc2, _coreServices);
				arguments.DynamicTeachSp1StopAction = () => sscSetPoint1Tp2TeachHelper.TryStopDynamicTeach(DeviceModel.GetCommand<DynamicTeachSp1StopCommand>());
			}

			// Set point 2 start and stop are looked up by interface type, both for the presence
			// check and at click time.
			if (DeviceModel.IsCommandAttached<IDynamicTeachSp2StartCommand>())
			{
				var startDynamicTeachSp2TeachHelper =
					new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc2, _coreServices);
				arguments.DynamicTeachSp2StartAction = () => startDynamicTeachSp2TeachHelper.TryStartDynamicTeach(DeviceModel.GetCommand<IDynamicTeachSp2StartCommand>());
			}

			if (DeviceModel.IsCommandAttached<IDynamicTeachSp2StopCommand>())
			{
				// Each set point 2 dynamic action owns its helper instance.
				var stopDynamicTeachSp2TeachHelper =
					new GroupComponents.SscSetPointTeachHelper<OTxxxDeviceModelBase>(DeviceModel, TeachChannelSelectionParameter.States.Ssc2, _coreServices);
				arguments.DynamicTeachSp2StopAction = () => stopDynamicTeachSp2TeachHelper.TryStopDynamicTeach(DeviceModel.GetCommand<IDynamicTeachSp2StopCommand>());
			}

			// This runs after every optional assignment, so the base receives the complete set of
			// actions and labels.
			InitializeGroupComponentsWith(arguments);
		}
	}
}
