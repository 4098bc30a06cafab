/*
 * Builds the settings panel for one switching signal channel of a sensor device, picking which
 * sections, boxes and buttons to show from the parameters and commands the device model has. The
 * constructor only stores its inputs and may fill default help IDs. The panel itself is built in
 * InitializeDeviceGroupComponents, which creates a parameter provider and a command provider for
 * the chosen channel and then runs the section builders in a fixed order. The builders share the
 * switch point section and several state visibility conditions through fields, so a builder that
 * reads one must run after the builder that sets it. Process value unit changes reach the existing
 * text boxes through an event handler, and the window teach button reports the teach state through
 * the optional notification service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.PulseDuration;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.SscConfiguration;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels
{
    /// <summary>
    /// Panel for one switching signal channel, chosen by the SscType passed in; the same class
    /// serves channels 1 to 4.
    /// </summary>
    public class SscConfigurationGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// Document types this group belongs to; IsGroupAssociatedWith matches the open document
        /// against them.
        /// </summary>
        private readonly IEnumerable<Type> _associatedDocTypes;
        private readonly ICoreServices _coreServices;
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly HintTextCollections _hintTextCollections;
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Selects the channel; the providers, the display name and the switch mode check all
        /// branch on it.
        /// </summary>
        private readonly SscType _sscType;
        private readonly ITeachBoxFactory _teachBoxFactory;
        /// <summary>
        /// Created in InitializeDeviceGroupComponents; null until then.
        /// </summary>
        private ISscCommandProvider _commandProvider;
        private DeviceGroupSectionViewModel _hysteresisSectionVm;
        /// <summary>
        /// Kept so unit changes can reach the hysteresis width box; stays null when the device has
        /// no hysteresis width parameter.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _hysteresisWidthVm;
        /// <summary>
        /// Created in InitializeDeviceGroupComponents and disposed in Dispose; the null checks in
        /// Dispose cover the case where it was never created.
        /// </summary>
        private ISscParameterProvider _parameterProvider;
        private DeviceGroupSectionViewModel _polaritySectionVm;
        private DeviceGroupSectionViewModel _pulseDurationSectionVm;
        private DeviceGroupSectionViewModel _reflectorSectionVm;
        private DeviceGroupSectionViewModel _releaseDelaySectionVm;
        private DeviceGroupSectionViewModel _responseDelaySectionVm;
        /// <summary>
        /// May be replaced by a new set in FillHelpIdSetWithDefaults, and may stay null when no set
        /// is passed and defaults are turned off.
        /// </summary>
        private SscHelpIdSet _sscHelpIdSet;
        /// <summary>
        /// Switch point boxes 1 and 2 exist only in the two-set-point layout; _switchPointVm exists
        /// in both layouts.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _switchPoint1Vm;
        private DeviceGroupTextAndTextBoxViewModel _switchPoint2Vm;
        private DeviceGroupSectionViewModel _switchPointsSectionVm;
        private DeviceGroupTextAndTextBoxViewModel _switchPointVm;
        private DeviceGroupSectionViewModel _timeFilterSectionVm;
        /// <summary>
        /// The four conditions are built from the switch mode parameter and attached to sections,
        /// boxes and buttons. Each stays null when its builder skips it, and
        /// DisposeDeviceGroupContainersAndComponents disposes them.
        /// </summary>
        private StateVisibilityCondition _visConOneSwitchPoint;
        private StateVisibilityCondition _visConTeachFunctions;
        private StateVisibilityCondition _visConTwoSwitchPoints;
        private StateVisibilityCondition _visConWindowModeActive;

        /// <summary>
        /// Stores services only; no device model is read here, so building the sections waits for
        /// InitializeDeviceGroupComponents.
        /// </summary>
        public SscConfigurationGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IEnumerable<Type> associatedDocTypes,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            ICoreServices coreServices,
            ITeachBoxFactory teachBoxFactory,
            SscType sscType,
            SscHelpIdSet sscHelpIdSet = null,
            HintTextCollections hintTextCollections = null,
            bool useDefaultHelpTips = true,
            INotificationService notificationService = null) : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _coreServices = coreServices;
            _teachBoxFactory = teachBoxFactory;
            _sscType = sscType;
            _sscHelpIdSet = sscHelpIdSet;
            _hintTextCollections = hintTextCollections;
            _notificationService = notificationService;

            // With defaults turned off, a null help set stays null and AssignHelpIds later assigns
            // nothing.
            if (useDefaultHelpTips == false)
                return;

            FillHelpIdSetWithDefaults();
        }

        public override int SortingIndex => 0;

        /// <summary>
        /// Computed on each read from _sscType; for example, Ssc2 gives
        /// GroupTitles.SwitchingSignalChannel2.
        /// </summary>
        public override string DisplayName => CreateDisplayName();

        /// <summary>
        /// The item is not looked at; the result depends only on the document. It is true when the
        /// document is an instance of any associated type (a subclass counts), and false for an
        /// empty type list.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
        }

        /// <summary>
        /// Unsubscribes under the same condition used to subscribe in
        /// InitializeDeviceGroupComponents, and does so before the provider is disposed so the
        /// handler is detached first.
        /// </summary>
        public override void Dispose()
        {
            if (_parameterProvider?.ProcessValueUnitParameterIsAssigned == true)
            {
                _parameterProvider.ProcessValueUnitChanged -= ParameterProvider_ProcessValueUnitChanged;
            }
            _parameterProvider?.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// Base containers go first. Then each condition is disposed and set to null, so a later
        /// call does not dispose it again, and a new initialization starts with no stale
        /// conditions.
        /// </summary>
        protected override void DisposeDeviceGroupContainersAndComponents()
        {
            base.DisposeDeviceGroupContainersAndComponents();

            _visConOneSwitchPoint?.Dispose();
            _visConOneSwitchPoint = null;

            _visConTeachFunctions?.Dispose();
            _visConTeachFunctions = null;

            _visConTwoSwitchPoints?.Dispose();
            _visConTwoSwitchPoints = null;

            _visConWindowModeActive?.Dispose();
            _visConWindowModeActive = null;
        }

        /// <summary>
        /// Providers must exist before any builder runs because every builder queries them. The
        /// switch point section comes first, since the teach, auto reset and reflector builders
        /// read _switchPointsSectionVm and the visibility conditions it creates. The switch point
        /// teach section creates _visConTeachFunctions, which the teach box uses. The time filter
        /// builder must run before the pulse duration builder, which can add to its section.
        /// AssignHelpIds runs last because it needs the finished sections.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            _parameterProvider = new SscParameterProvider(DeviceModel, _sscType);
            _commandProvider = new SscCommandProvider(DeviceModel, _sscType);

            // Subscribes only when the device has a process value unit parameter; Dispose checks
            // the same flag before unsubscribing.
            if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
            {
                _parameterProvider.ProcessValueUnitChanged += ParameterProvider_ProcessValueUnitChanged;
            }

            InitializeSwitchPointSection();

            InitializeWindowTeachSection();

            InitializeSwitchPointTeachSection();

            InitializeTeachBox();

            InitializeReflectorSection();

            InitializeAutoResetToggleSwitch();

            InitializeSwitchCounterSection();

            InitializeHysteresisSection();

            InitializePolaritySection();

            InitializeTimeFilterSection();

            InitializeMinPulseDurationModeSection();

            AssignHelpIds();
        }

        /// <summary>
        /// Adds a "Window Teach" section with the window size box and a teach button, but only when
        /// the device has the window size parameter, the window teach command and a switch mode
        /// parameter for this channel. The section's visibility is tied to the switch mode being
        /// Window.
        /// </summary>
        private void InitializeWindowTeachSection()
        {
            if (DeviceModel.HasParameter<ITeachWindowSizeParameter>() == false)
                return;

            if (DeviceModel.HasCommand<TeachWindowCommand>() == false)
                return;

            if (CurrentSscHasSwitchModeParameter() == false)
                return;

            // The condition is kept in a field so DisposeDeviceGroupContainersAndComponents can
            // dispose it.
            _visConWindowModeActive = new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                SscSwitchModeParameterBase.States.Window);

            var windowTeachSectionVm = AddSection(new DeviceGroupSectionViewModel("Window Teach"));
            windowTeachSectionVm.VisibilityCondition = _visConWindowModeActive;

            if (DeviceModel.HasParameter<ITeachWindowSizeParameter>())
            {
                windowTeachSectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ITeachWindowSizeParameter>()));
            }
            
            if (DeviceModel.HasCommand<TeachWindowCommand>() == false)
                return;

            // The helper gets the teach channel selection state, so the teach runs on this
            // channel.
            var sscTeachHelper =
                 new SscSetPointTeachHelper<IDeviceModel>(DeviceModel, _parameterProvider.GetTeachChannelSelectionState(),
                     _coreServices);

             // After the teach call, NotifyTeachState is passed along with the action so the teach
             // result can be reported to the user.
             windowTeachSectionVm.AddComponent(new DeviceGroupButtonViewModel("Teach window",
                 async () => await sscTeachHelper.TryTeachSetPointStatic(
                     DeviceModel.GetCommand<TeachWindowCommand>()), NotifyTeachState));
        }

        /// <summary>
        /// Reports the teach state parameter's current title as a 10-second notification. An active
        /// error state gives an error, a succeeded SP1/SP2 state gives a success, and any other
        /// state gives a warning. Nothing is sent when the device has no teach state parameter or
        /// no notification service was passed in.
        /// </summary>
        private void NotifyTeachState()
        {
            if (DeviceModel.HasParameter<ITeachStateParameter>() == false || _notificationService == null)
                return;

            var teachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>();

            var currentTeachState = $"Current teach state: {teachStateParameter.ActualStateTitle}";

            if (teachStateParameter.ErrorStateIsActive())
            {
                _notificationService.NotifyError("Window teach triggered", currentTeachState,
                    new DisplayOptions(DisplayDuration.For10Seconds));
                return;
            }

            if (teachStateParameter.Sp1Sp2SucceededStateIsActive())
            {
                _notificationService.NotifySuccess("Window teach triggered", currentTeachState,
                    new DisplayOptions(DisplayDuration.For10Seconds));
                return;
            }

            _notificationService.NotifyWarning("Window teach triggered", currentTeachState,
                new DisplayOptions(DisplayDuration.For10Seconds));
        }

        /// <summary>
        /// Creates an empty set when none was passed, then fills only the hysteresis, polarity and
        /// time filter IDs, and only where they are null or empty. Caller-given IDs are kept, and
        /// the other IDs are left as they are.
        /// </summary>
        private void FillHelpIdSetWithDefaults()
        {
            if (_sscHelpIdSet == null)
            {
                _sscHelpIdSet = new SscHelpIdSet();
            }

            if (_sscHelpIdSet.Hysteresis.IsNullOrEmpty())
            {
                _sscHelpIdSet.Hysteresis = "Visuals.Hysteresis";
            }

            if (_sscHelpIdSet.Polarity.IsNullOrEmpty())
            {
                _sscHelpIdSet.Polarity = "Visuals.Polarity";
            }

            if (_sscHelpIdSet.TimeFilter.IsNullOrEmpty())
            {
                _sscHelpIdSet.TimeFilter = "Visuals.TimeFilter";
            }
        }

        /// <summary>
        /// Maps each of the four channel types to its group title; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string CreateDisplayName()
        {
            switch (_sscType)
            {
                case SscType.Ssc1: return GroupTitles.SwitchingSignalChannel1;
                case SscType.Ssc2: return GroupTitles.SwitchingSignalChannel2;
                case SscType.Ssc3: return GroupTitles.SwitchingSignalChannel3;
                case SscType.Ssc4: return GroupTitles.SwitchingSignalChannel4;
                default: throw new ArgumentOutOfRangeException(nameof(_sscType));
            }
        }

        /// <summary>
        /// Pushes the new unit into every value box that exists in the current layout. The null
        /// checks are needed because the one-set-point layout never creates the switch point 1 and
        /// 2 boxes, and the hysteresis width box exists only with its parameter.
        /// </summary>
        private void ParameterProvider_ProcessValueUnitChanged(object sender, ProcessValueUnitChangedEventArgs e)
        {
            if (_switchPointVm != null)
            {
                _switchPointVm.Unit = e.Unit;
            }

            if (_switchPoint1Vm != null)
            {
                _switchPoint1Vm.Unit = e.Unit;
            }

            if (_switchPoint2Vm != null)
            {
                _switchPoint2Vm.Unit = e.Unit;
            }

            if (_hysteresisWidthVm != null)
            {
                _hysteresisWidthVm.Unit = e.Unit;
            }
        }

        /// <summary>
        /// The layout depends on whether the provider has a set point 2 parameter for this channel.
        /// </summary>
        private void InitializeSwitchPointSection()
        {
            if (_parameterProvider.SscSetPoint2ParameterIsAssigned())
            {
                InitializeSwitchPointSectionWithTwoSetPoints();
            }
            else
            {
                InitializeSwitchPointSectionWithOneSetPoint();
            }
        }

        /// <summary>
        /// Builds the one-set-point layout: an optional switch mode combo box, an optional SSC4
        /// source selection, the switch point box and an optional background tolerance box. Only
        /// _switchPointVm is created here.
        /// </summary>
        private void InitializeSwitchPointSectionWithOneSetPoint()
        {
             _switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch point"));

            var setPoint1Parameter = _parameterProvider.GetSetPoint1Parameter();

            // Renames a parameter titled exactly "Switch point 1" to "Switch point", since there
            // is no second point; a different title, such as "Distance", is kept as it is.
            var switchPointTitle = setPoint1Parameter.Title.Equals("Switch point 1")
                ? "Switch point"
                : setPoint1Parameter.Title;

            _switchPointVm = new DeviceGroupTextAndTextBoxViewModel(switchPointTitle, setPoint1Parameter);

            // Only with a switch mode parameter is the switch point box tied to the SinglePoint
            // state. Without one, _visConOneSwitchPoint stays null.
            if (CurrentSscHasSwitchModeParameter())
            {
                _switchPointsSectionVm.AddComponent(
                    new DeviceGroupTextAndComboBoxViewModel(_parameterProvider.GetSwitchModeParameter()));

                _visConOneSwitchPoint = new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                    SscSwitchModeParameterBase.States.SinglePoint);

                _switchPointVm.AddVisibilityCondition(_visConOneSwitchPoint);
            }

            // Gives the box its starting unit; later changes arrive through
            // ParameterProvider_ProcessValueUnitChanged.
            if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
            {
                _switchPointVm.Unit = _parameterProvider.GetUnitFromProcessValueUnitParameter();
            }

            if (_parameterProvider.Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4)
            {
                _switchPointsSectionVm.AddComponent(
                    new DeviceGroupTextAndComboBoxViewModel(_parameterProvider.GetSsc4SourceSelectionParameter()));
            }

            // The box is added after the mode and source selectors, so it appears below them.
            _switchPointsSectionVm.AddComponent(_switchPointVm);

            if (DeviceModel.HasParameter<IBackGroundToleranceParameter>() == false)
                return;

            // AddComponent returns the added component, so the visibility condition goes onto the
            // background tolerance box.
            _switchPointsSectionVm
                .AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IBackGroundToleranceParameter>()))
                .AddVisibilityCondition(_visConOneSwitchPoint);
        }

        /// <summary>
        /// Each channel type checks its own switch mode parameter interface on the device; an
        /// unknown type counts as having none.
        /// </summary>
        private bool CurrentSscHasSwitchModeParameter()
        {
            switch (_sscType)
            {
                case SscType.Ssc1:
                    return DeviceModel.HasParameter<ISsc1SwitchModeParameter>();
                case SscType.Ssc2:
                    return DeviceModel.HasParameter<ISsc2SwitchModeParameter>();
                case SscType.Ssc3:
                    return DeviceModel.HasParameter<ISsc3SwitchModeParameter>();
                case SscType.Ssc4:
                    return DeviceModel.HasParameter<ISsc4SwitchModeParameter>();
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds the two-set-point layout. A single "Switch point" box and separate boxes for
        /// points 1 and 2 all exist, and the single box and the point 1 box both edit the set point
        /// 1 parameter. The switch mode decides which set is visible: the single box in modes that
        /// support only one point, and the point 1 and 2 boxes in modes that support two.
        /// </summary>
        private void InitializeSwitchPointSectionWithTwoSetPoints()
        {
            _switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch points"));

            var switchModeVm = new DeviceGroupTextAndComboBoxViewModel(_parameterProvider.GetSwitchModeParameter());
            _switchPointVm = new DeviceGroupTextAndTextBoxViewModel("Switch point", _parameterProvider.GetSetPoint1Parameter());
            _switchPoint1Vm = new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSetPoint1Parameter());
            _switchPoint2Vm = new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSetPoint2Parameter());

            // All three boxes share the one starting unit read from the process value unit
            // parameter.
            if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
            {
                Unit defaultUnit = _parameterProvider.GetUnitFromProcessValueUnitParameter();

                _switchPointVm.Unit = defaultUnit;
                _switchPoint1Vm.Unit = defaultUnit;
                _switchPoint2Vm.Unit = defaultUnit;
            }

            // Both conditions watch the same switch mode parameter but use complementary state
            // lists taken from it, so each mode matches one box set.
            _visConOneSwitchPoint = new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                _parameterProvider.GetSwitchModeParameter().GetStatesWhereOnlyOnePointIsSupported());

            _visConTwoSwitchPoints =
                new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                    _parameterProvider.GetSwitchModeParameter().GetStatesWhereTwoPointsAreSupported());

            _switchPointVm.AddVisibilityCondition(_visConOneSwitchPoint);
            _switchPoint1Vm.AddVisibilityCondition(_visConTwoSwitchPoints);
            _switchPoint2Vm.AddVisibilityCondition(_visConTwoSwitchPoints);

            // Component order here sets the order in the section: source selection, switch mode,
            // then the three value boxes.
            if (_parameterProvider.Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4)
            {
                _switchPointsSectionVm.AddComponent(
                    new DeviceGroupTextAndComboBoxViewModel(_parameterProvider.GetSsc4SourceSelectionParameter()));
            }
            _switchPointsSectionVm.AddComponent(switchModeVm);

            _switchPointsSectionVm.AddComponent(_switchPointVm);
            _switchPointsSectionVm.AddComponent(_switchPoint1Vm);
            _switchPointsSectionVm.AddComponent(_switchPoint2Vm);
        }

        /// <summary>
        /// Adds static teach buttons for the switch points. When the teach box is available, they
        /// go in their own "Static 1-Point teach-in" section; otherwise they join the switch point
        /// section.
        /// </summary>
        private void InitializeSwitchPointTeachSection()
        {
            // _visConTeachFunctions covers every switch mode except Disabled. The teach box
            // section reuses it, so this method must run before InitializeTeachBox.
            if (_parameterProvider.SwitchModeParameterIsAssigned())
            {
                _visConTeachFunctions = new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                    _parameterProvider.GetSwitchModeParameter().GetEachStateExceptDisabled());
            }

            // Nothing more is added when neither point can be taught statically, but the condition
            // above is still created.
            if (_commandProvider.SwitchPoint1CanBeTeachedStatic == false &&
                _commandProvider.SwitchPoint2CanBeTeachedStatic == false)
                return;

            var sscTeachHelper =
                new SscSetPointTeachHelper<IDeviceModel>(DeviceModel, _parameterProvider.GetTeachChannelSelectionState(),
                    _coreServices);

            // The title follows the placement: "Teach SP static" in its own section when the teach
            // box is available, "Teach switch point" otherwise. The command is fetched from the
            // device model each time the button runs.
            var button = new DeviceGroupButtonViewModel(
                _commandProvider.TeachBoxIsAvailable ? "Teach SP static" : "Teach switch point",
                async () => await sscTeachHelper.TryTeachSetPointStatic(
                    DeviceModel.GetCommand<IStaticTeachSetPoint1Command>()));

            // This single-point button shows under the same condition as the single switch point
            // box.
            button.AddVisibilityCondition(_visConOneSwitchPoint);

            var sectionToAddStaticTeachButtons = _switchPointsSectionVm;

            if (_commandProvider.TeachBoxIsAvailable)
            {
                sectionToAddStaticTeachButtons = AddSection(new DeviceGroupSectionViewModel("Static 1-Point teach-in"));
                sectionToAddStaticTeachButtons.VisibilityCondition = _visConTeachFunctions;
            }

            if (DeviceModel.HasParameter<ITeachPointOffsetParameter>())
            {
                var teachPointOffsetVm =
                    new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ITeachPointOffsetParameter>());
                sectionToAddStaticTeachButtons.AddComponent(teachPointOffsetVm);
            }

            sectionToAddStaticTeachButtons.AddComponent(button);

            // The point 1 and point 2 buttons are added only when point 2 can be taught
            // statically.
            if (_commandProvider.SwitchPoint2CanBeTeachedStatic == false)
                return;

            AddStaticTeachButtonsTo(sectionToAddStaticTeachButtons, sscTeachHelper);
        }

        /// <summary>
        /// Adds a section with a button that opens the teach assistant. It is never added for SSC4
        /// or for devices without advanced teach functions. The title is the dynamic title when the
        /// device has only dynamic teach functions, the two-point title when it has only two-point
        /// ones, and the advanced title otherwise.
        /// </summary>
        private void InitializeTeachBox()
        {
            if (_sscType == SscType.Ssc4 || DeviceModel.HasAdvancedTeachFunctions() == false)
                return;

            string teachTypeTitle;

            if (DeviceModel.HasOnlyDynamicTeachFunctions())
            {
                teachTypeTitle = TeachBoxTexts.DynamicTeachTitle;
            }
            else if (DeviceModel.HasOnlyTwoPointTeachFunctions())
            {
                teachTypeTitle = TeachBoxTexts.TwoPointTeachTitle;
            }
            else
            {
                teachTypeTitle = TeachBoxTexts.AdvancedTeachTitle;
            }

            var advancedTeachSection = AddSection(new DeviceGroupSectionViewModel(teachTypeTitle));

            advancedTeachSection.AddComponent(
                new DeviceGroupButtonViewModel("Open teach assistant", OpenTeachBox));

            advancedTeachSection.VisibilityCondition = _visConTeachFunctions;
        }

        /// <summary>
        /// Hands this view model, the device, the channel and the hint texts to the factory, which
        /// opens the assistant.
        /// </summary>
        private Task OpenTeachBox()
        {
            return _teachBoxFactory.OpenTeachBoxFor(this, DeviceModel, _sscType, _hintTextCollections);
        }

        /// <summary>
        /// Builds the "Reflector" section from whichever reflector parameters and commands exist.
        /// It is skipped when the provider reports no reflector parameter at all.
        /// </summary>
        private void InitializeReflectorSection()
        {
            if (_parameterProvider.MinOneReflectorParameterIsAssigned == false)
                return;

            _reflectorSectionVm = AddSection(new DeviceGroupSectionViewModel("Reflector"));

            // Ties the section to the two-switch-point modes, using the condition set while the
            // switch point section was built.
            _reflectorSectionVm.VisibilityCondition = _visConTwoSwitchPoints;

            if (_parameterProvider.ReflectorPositionParameterIsAssigned())
            {
                _reflectorSectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetReflectorPositionParameter()));
            }

            if (_parameterProvider.ReflectorToleranceParameterIsAssigned())
            {
                _reflectorSectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetReflectorToleranceParameter()));
            }

            if (_parameterProvider.ReflectorSensitivityParameterIsAssigned)
            {
                _reflectorSectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetReflectorSensitivityParameter()));
            }

            if (_parameterProvider.ReflectorSensitivityHysteresisParameterIsAssigned)
            {
                _reflectorSectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(
                        _parameterProvider.GetReflectorSensitivityHysteresisParameter()));
            }

            // With an apply teach command, the teach goes through TeachHelper, which also gets the
            // teach state parameter and the apply command. Without one, the button runs the
            // reflector teach command directly.
            if (_commandProvider.ReflectorTeachCommandIsAssigned)
            {
                if (DeviceModel.HasCommand<IApplyTeachCommand>())
                {
                    var teachHelper =
                        new TeachHelper.TeachHelper(_coreServices,
                            DeviceModel.GetParameter<ITeachStateParameter>(),
                            DeviceModel.GetCommand<IApplyTeachCommand>());

                    _reflectorSectionVm.AddComponent(
                        new DeviceGroupButtonViewModel("Teach position",
                            async () => await teachHelper.TryTeachStatic(_commandProvider
                                .GetTeachReflectorPositionCommand())
                        ));
                }
                else
                {
                    _reflectorSectionVm.AddComponent(
                        new DeviceGroupButtonViewModel("Teach position", _commandProvider.GetTeachReflectorPositionCommand()));
                }
            }

            if (_commandProvider.ReflectorResetCommandIsAssigned)
            {
                _reflectorSectionVm.AddComponent(
                    new DeviceGroupButtonViewModel("Reset reflector", _commandProvider.GetReflectorResetCommand()));
            }
        }

        /// <summary>
        /// The toggle goes into the switch point section, which InitializeSwitchPointSection always
        /// creates before this method runs. Off and On are the toggle's two states.
        /// </summary>
        private void InitializeAutoResetToggleSwitch()
        {
            if (_parameterProvider.Ssc4AutoResetModeParameterIsAssigned == false)
                return;

            _switchPointsSectionVm.AddComponent(
                new DeviceGroupTextAndToggleSwitchViewModel("Auto reset", _parameterProvider.GetSsc4AutoResetModeParameter(),
                    Ssc4AutoResetModeParameter.States.Off, Ssc4AutoResetModeParameter.States.On));
        }

        /// <summary>
        /// The section holds only a reset button, so it is skipped when there is no counter reset
        /// command.
        /// </summary>
        private void InitializeSwitchCounterSection()
        {
            if (_commandProvider.SscCounterResetCommandIsAssigned() == false)
                return;

            var switchCounterSection = AddSection(new DeviceGroupSectionViewModel("Switch counter"));

            switchCounterSection.AddComponent(
                new DeviceGroupButtonViewModel("Reset switch counter", _commandProvider.GetSscCounterResetCommand()));
        }

        /// <summary>
        /// The alignment mode, width mode and width controls are each added only if their parameter
        /// exists, and the section is skipped when none does.
        /// </summary>
        private void InitializeHysteresisSection()
        {
            if (_parameterProvider.MinOneHysteresisParameterIsAssigned == false)
                return;

            _hysteresisSectionVm = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));

            if (_parameterProvider.SscHysteresisAlignmentModeParameterIsAssigned())
            {
                _hysteresisSectionVm.AddComponent(
                    new DeviceGroupRadioButtonsViewModel(_parameterProvider.GetSscHysteresisAlignmentModeParameter()));
            }

            if (_parameterProvider.SscHysteresisWidthModeParameterIsAssigned())
            {
                _hysteresisSectionVm.AddComponent(
                    new DeviceGroupTextAndComboBoxViewModel(_parameterProvider.GetSscHysteresisWidthModeParameter()));
            }

            if (_parameterProvider.SscHysteresisWidthParameterIsAssigned())
            {
                // Kept in a field so ParameterProvider_ProcessValueUnitChanged can update its unit
                // later.
                _hysteresisWidthVm =
                    _hysteresisSectionVm.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSscHysteresisWidthParameter()));

                if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
                {
                    _hysteresisWidthVm.Unit = _parameterProvider.GetUnitFromProcessValueUnitParameter();
                }
            }
        }

        /// <summary>
        /// Added for every channel with no existence check, so the provider has to supply a
        /// polarity parameter.
        /// </summary>
        private void InitializePolaritySection()
        {
            _polaritySectionVm = AddSection(new DeviceGroupSectionViewModel("Polarity"));

            _polaritySectionVm.AddComponent(
                new DeviceGroupRadioBoxViewModel(_parameterProvider.GetSscPolarityParameter()));
        }

        /// <summary>
        /// Chooses between two layouts. With enable parameters, response delay and release delay
        /// get separate sections, each with an optional enable toggle and a "Delay" box. With only
        /// delay parameters, both boxes share one "Time filter" section. With neither, no section
        /// is added.
        /// </summary>
        private void InitializeTimeFilterSection()
        {
            if (_parameterProvider.ResponseOrReleaseDelayEnableParameterIsAssigned)
            {
                _responseDelaySectionVm = AddSection(new DeviceGroupSectionViewModel("Response delay"));

                if (_parameterProvider.SscResponseDelayEnableParameterIsAssigned())
                {
                    _responseDelaySectionVm.AddComponent(
                        new DeviceGroupTextAndToggleSwitchViewModel(_parameterProvider.GetSscResponseDelayEnableParameter(),
                            SscResponseDelayEnabledParameterBase.States.Disabled,
                            SscResponseDelayEnabledParameterBase.States.Enabled));
                }

                // In the enable layout, the delay box is added whether or not an enable parameter
                // exists for it.
                var responseDelayVm = _responseDelaySectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel("Delay",
                        _parameterProvider.GetSscResponseDelayParameter()));

                if (_parameterProvider.SscResponseDelayEnableParameterIsAssigned())
                {
                    // The delay box's visibility condition uses the enable parameter and its
                    // Disabled state.
                    responseDelayVm.AddVisibilityCondition(new StateVisibilityCondition(
                        _parameterProvider.GetSscResponseDelayEnableParameter(),
                        SscResponseDelayEnabledParameterBase.States.Disabled));
                }

                _releaseDelaySectionVm = AddSection(new DeviceGroupSectionViewModel("Release delay"));

                if (_parameterProvider.SscReleaseDelayEnableParameterIsAssigned())
                {
                    _releaseDelaySectionVm.AddComponent(
                        new DeviceGroupTextAndToggleSwitchViewModel(_parameterProvider.GetSscReleaseDelayEnableParameter(),
                            SscReleaseDelayEnabledParameterBase.States.Disabled,
                            SscReleaseDelayEnabledParameterBase.States.Enabled));
                }

                var releaseDelayVm =
                    _releaseDelaySectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel("Delay",
                        _parameterProvider.GetSscReleaseDelayParameter()));

                if (_parameterProvider.SscReleaseDelayEnableParameterIsAssigned())
                {
                    releaseDelayVm.AddVisibilityCondition(new StateVisibilityCondition(
                        _parameterProvider.GetSscReleaseDelayEnableParameter(),
                        SscReleaseDelayEnabledParameterBase.States.Disabled));
                }
            }
            else if (_parameterProvider.ResponseOrReleaseDelayParameterIsAssigned)
            {
                // This shared section is the one InitializeMinPulseDurationModeSection later
                // reuses.
                _timeFilterSectionVm = AddSection(new DeviceGroupSectionViewModel("Time filter"));

                if (_parameterProvider.SscResponseDelayParameterIsAssigned())
                {
                    _timeFilterSectionVm.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSscResponseDelayParameter()));
                }

                if (_parameterProvider.SscReleaseDelayParameterIsAssigned())
                {
                    _timeFilterSectionVm.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSscReleaseDelayParameter()));
                }
            }
        }

        /// <summary>
        /// Gives minimum pulse duration its own section when an enable or mode parameter exists,
        /// with optional toggle, optional mode radio buttons and a "Duration" box. When only the
        /// duration parameter exists, it is placed in a time filter section.
        /// </summary>
        private void InitializeMinPulseDurationModeSection()
        {
            if (_parameterProvider.PulseDurationEnableOrModeParameterIsAssigned)
            {
                _pulseDurationSectionVm = AddSection(new DeviceGroupSectionViewModel("Minimum pulse duration"));

                if (_parameterProvider.SscMinPulseDurationEnableParameterIsAssigned())
                {
                    _pulseDurationSectionVm.AddComponent(
                        new DeviceGroupTextAndToggleSwitchViewModel(_parameterProvider.GetSscMinPulseDurationEnableParameter(),
                            SscMinPulseDurationEnabledParameterBase.States.Disabled,
                            SscMinPulseDurationEnabledParameterBase.States.Enabled));
                }

                if (_parameterProvider.SscMinPulseDurationModeParameterIsAssigned())
                {
                    // The mode radio buttons use the same enable-parameter condition as the
                    // duration box below.
                    var modeVm = _pulseDurationSectionVm.AddComponent(
                        new DeviceGroupRadioButtonsViewModel(_parameterProvider.GetSscMinPulseDurationModeParameter()));

                    if (_parameterProvider.SscMinPulseDurationEnableParameterIsAssigned())
                    {
                        modeVm.AddVisibilityCondition(new StateVisibilityCondition(
                            _parameterProvider.GetSscMinPulseDurationEnableParameter(),
                            SscMinPulseDurationEnabledParameterBase.States.Disabled));
                    }
                }

                var durationVm =
                    _pulseDurationSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel("Duration",
                        _parameterProvider.GetSscMinPulseDurationParameter()));

                if (_parameterProvider.SscMinPulseDurationEnableParameterIsAssigned())
                {
                    durationVm.AddVisibilityCondition(new StateVisibilityCondition(
                        _parameterProvider.GetSscMinPulseDurationEnableParameter(),
                        SscMinPulseDurationEnabledParameterBase.States.Disabled));
                }
            }
            else if (_parameterProvider.SscMinPulseDurationParameterIsAssigned())
            {
                // InitializeTimeFilterSection runs first and creates _timeFilterSectionVm for the
                // shared delay layout. In any other layout, the section is created here.
                if (_parameterProvider.ResponseOrReleaseDelayEnableParameterIsAssigned ||
                    _parameterProvider.ResponseOrReleaseDelayParameterIsAssigned == false)
                {
                    _timeFilterSectionVm = AddSection(new DeviceGroupSectionViewModel("Time filter"));
                }

                // In the shared layout, this box joins the response and release delay boxes, so
                // the time filter help ID covers all three.
                _timeFilterSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    _parameterProvider.GetSscMinPulseDurationParameter()));
            }
        }

        /// <summary>
        /// Adds separate static teach buttons for points 1 and 2. Both show only in modes that
        /// support two points, and their titles follow the same teach-box rule as the single
        /// button.
        /// </summary>
        private void AddStaticTeachButtonsTo(DeviceGroupSectionViewModel sectionToAddStaticTeachButtons,
            SscSetPointTeachHelper<IDeviceModel> sscTeachHelper)
        {
            var titleSetPoint1 = _commandProvider.TeachBoxIsAvailable ? "Teach SP 1 static" : "Teach switch point 1";
            var titleSetPoint2 = _commandProvider.TeachBoxIsAvailable ? "Teach SP 2 static" : "Teach switch point 2";

            var buttonSetPoint1 = new DeviceGroupButtonViewModel(titleSetPoint1,
                async () => await sscTeachHelper.TryTeachSetPointStatic(
                    _commandProvider.GetStaticTeachSetPoint1Command()));

            var buttonSetPoint2 = new DeviceGroupButtonViewModel(titleSetPoint2,
                async () => await sscTeachHelper.TryTeachSetPointStatic(
                    _commandProvider.GetStaticTeachSetPoint2Command()));

            buttonSetPoint1.AddVisibilityCondition(_visConTwoSwitchPoints);
            buttonSetPoint2.AddVisibilityCondition(_visConTwoSwitchPoints);

            sectionToAddStaticTeachButtons.AddComponent(buttonSetPoint1);
            sectionToAddStaticTeachButtons.AddComponent(buttonSetPoint2);
        }

        /// <summary>
        /// Attaches each help ID to its section only when the ID is non-empty and the section was
        /// created, so a missing section or ID is skipped and does not fail.
        /// </summary>
        private void AssignHelpIds()
        {
            if (_sscHelpIdSet == null)
                return;

            // The switch mode help is attached only when a switch mode parameter exists, even
            // though the switch point section always exists.
            if (_sscHelpIdSet.SwitchModes.IsNullOrEmpty() == false &&
                _switchPointsSectionVm != null &&
                _parameterProvider.SwitchModeParameterIsAssigned())
            {
                _helpTipServiceAllocator.Assign(_switchPointsSectionVm, _sscHelpIdSet.SwitchModes);
            }

            if (_sscHelpIdSet.Hysteresis.IsNullOrEmpty() == false &&
                _hysteresisSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_hysteresisSectionVm, _sscHelpIdSet.Hysteresis);
            }

            if (_sscHelpIdSet.Polarity.IsNullOrEmpty() == false &&
                _polaritySectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_polaritySectionVm, _sscHelpIdSet.Polarity);
            }

            if (_sscHelpIdSet.TimeFilter.IsNullOrEmpty() == false &&
                _timeFilterSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_timeFilterSectionVm, _sscHelpIdSet.TimeFilter);
            }

            if (_sscHelpIdSet.Reflector.IsNullOrEmpty() == false &&
                _reflectorSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_reflectorSectionVm, _sscHelpIdSet.Reflector);
            }

            if (_sscHelpIdSet.ResponseDelay.IsNullOrEmpty() == false &&
                _responseDelaySectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_responseDelaySectionVm, _sscHelpIdSet.ResponseDelay);
            }

            if (_sscHelpIdSet.ReleaseDelay.IsNullOrEmpty() == false &&
                _releaseDelaySectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_releaseDelaySectionVm, _sscHelpIdSet.ReleaseDelay);
            }

            if (_sscHelpIdSet.MinimumPulseDuration.IsNullOrEmpty() == false &&
                _pulseDurationSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_pulseDurationSectionVm, _sscHelpIdSet.MinimumPulseDuration);
            }
        }
    }
}
