/*
 * Builds the settings screen for one switching signal channel of a sensor. It groups set points,
 * teach-in, reflector, switch counter, hysteresis, polarity, time filters and minimum pulse
 * duration into sections. A derived class calls InitializeGroupComponentsWith with a parameter
 * provider and a command provider. The "IsAssigned" queries on these providers decide which
 * sections and components exist. The initializers share the section fields and visibility
 * conditions they create, so they run in a fixed order, and help ids are attached last. A
 * subscription to process value unit changes keeps the unit shown on set point and hysteresis
 * width fields current until Dispose removes it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.SscConfiguration;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachHelper;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels
{
    /// <summary>
    /// Generic base for switching-signal-channel groups. TDeviceModel is the concrete device model
    /// type, which is passed through to the command provider and the set point teach helper.
    /// </summary>
    public abstract class SscConfigurationGroupBaseViewModel<TDeviceModel> : DeviceGroupBaseViewModel<TDeviceModel>
        where TDeviceModel : class, IDeviceModel
    {
        /// <summary>
        /// Passed to both teach helpers created below. This class does not use it directly.
        /// </summary>
        private readonly ICoreServices _coreServices;
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Opens the teach assistant from the button created in InitializeTeachBox.
        /// </summary>
        private readonly ITeachBoxFactory _teachBoxFactory;

        /// <summary>
        /// The command provider and the parameter provider stay null until
        /// InitializeGroupComponentsWith runs. Every Initialize method dereferences them without a
        /// null check, so those methods must not run earlier.
        /// </summary>
        private ISscCommandProvider<TDeviceModel> _commandProvider;
        private HelpIdSet _helpIdSet;
        private DeviceGroupSectionViewModel _hysteresisSectionVm;
        private DeviceGroupTextAndTextBoxViewModel _hysteresisWidthVm;
        /// <summary>
        /// Owned by this group: Dispose unsubscribes from it and disposes it.
        /// </summary>
        private ISscParameterProvider _parameterProvider;
        private DeviceGroupSectionViewModel _polaritySectionVm;
        private DeviceGroupSectionViewModel _pulseDurationSectionVm;
        private DeviceGroupSectionViewModel _reflectorSectionVm;
        private DeviceGroupSectionViewModel _releaseDelaySectionVm;
        private DeviceGroupSectionViewModel _responseDelaySectionVm;
        /// <summary>
        /// Only Ssc4 is tested: it hides the teach assistant section, while the source selection
        /// check lives in the provider.
        /// </summary>
        private SscType _sscType;
        private DeviceGroupTextAndTextBoxViewModel _switchPoint1Vm;
        private DeviceGroupTextAndTextBoxViewModel _switchPoint2Vm;
        private DeviceGroupSectionViewModel _switchPointsSectionVm;
        private DeviceGroupTextAndTextBoxViewModel _switchPointVm;
        private DeviceGroupSectionViewModel _timeFilterSectionVm;
        /// <summary>
        /// These three conditions are created in the switch point sections and reused by the teach
        /// buttons, the teach sections and the reflector section. Each stays null when its switch
        /// mode branch does not run. DisposeDeviceGroupContainersAndComponents disposes them.
        /// </summary>
        private StateVisibilityCondition _visConOneSwitchPoint;
        private StateVisibilityCondition _visConTeachFunctions;
        private StateVisibilityCondition _visConTwoSwitchPoints;
        /// <summary>
        /// Never null after initialization, because a missing argument is replaced by an empty
        /// collection.
        /// </summary>
        private HintTextCollections _hintTextCollections;

        /// <summary>
        /// Derived classes build their components here, typically by handing their providers to
        /// InitializeGroupComponentsWith.
        /// </summary>
        protected abstract override void InitializeDeviceGroupComponents();

        #region Constructors

        /// <summary>
        /// Only stores the services. No sections exist until InitializeGroupComponentsWith is
        /// called.
        /// </summary>
        protected SscConfigurationGroupBaseViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator, ICoreServices coreServices, ITeachBoxFactory teachBoxFactory)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _coreServices = coreServices;
            _teachBoxFactory = teachBoxFactory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed at 0 for every group built on this base.
        /// </summary>
        public override int SortingIndex
        {
            get { return 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The unsubscribe runs under the same ProcessValueUnitParameterIsAssigned check as the
        /// subscribe in InitializeGroupComponentsWith, so a handler is only removed where one was
        /// added. The null-conditional covers a group that was never initialized.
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
        /// The base containers are disposed first, and then the three switch mode conditions. The
        /// fields are cleared so a repeated call does not dispose them twice.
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
        }

        /// <summary>
        /// Fields are stored before any Initialize call because those methods read them rather than
        /// parameters. The call order also matters. InitializeSwitchPointSection creates
        /// _switchPointsSectionVm and the one- and two-point conditions.
        /// InitializeSwitchPointTeachSection and InitializeAutoResetToggleSwitch add to that
        /// section, and InitializeRetroReflectorSection uses the two-point condition.
        /// InitializeTeachBox needs _visConTeachFunctions. InitializeMinPulseDurationModeSection
        /// may reuse the time filter section. AssignHelpIds reads every section field.
        /// </summary>
        protected void InitializeGroupComponentsWith(ISscParameterProvider parameterProvider,
            ISscCommandProvider<TDeviceModel> commandProvider, SscType sscType, HelpIdSet helpIdSet = null, HintTextCollections hintTextCollections = null)
        {
            _hintTextCollections = hintTextCollections ?? new HintTextCollections();
            _parameterProvider = parameterProvider;
            _commandProvider = commandProvider;
            _helpIdSet = helpIdSet;
            _sscType = sscType;

            // The unit is also copied once into each field when it is created. This subscription
            // keeps those fields in step with later changes.
            if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
            {
                _parameterProvider.ProcessValueUnitChanged += ParameterProvider_ProcessValueUnitChanged;
            }

            InitializeSwitchPointSection();
            InitializeSwitchPointTeachSection();
            InitializeTeachBox();
            InitializeRetroReflectorSection();
            InitializeAutoResetToggleSwitch();
            InitializeSwitchCounterSection();
            InitializeHysteresisSection();
            InitializePolaritySection();
            InitializeTimeFilterSection();
            InitializeMinPulseDurationModeSection();
            AssignHelpIds();
        }

        /// <summary>
        /// Each target may be null depending on the branches taken. For example, the one-set-point
        /// layout never creates _switchPoint1Vm or _switchPoint2Vm, and _hysteresisWidthVm exists
        /// only with a hysteresis width parameter.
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
        /// Whether a second set point parameter exists chooses the layout. With one set point, only
        /// a plain "Switch point" field is built and no switch mode visibility conditions exist.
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

        private void InitializeSwitchPointSectionWithOneSetPoint()
        {
            // Section 'Switch Point'
            _switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch point"));

            // Component 'SP'
            _switchPointVm = new DeviceGroupTextAndTextBoxViewModel("Switch point", _parameterProvider.GetSetPoint1Parameter());
            // Without a process value unit parameter the field keeps its default unit, and no
            // change event is subscribed either.
            if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
            {
                _switchPointVm.Unit = _parameterProvider.GetUnitFromProcessValueUnitParameter();
            }

            // The Ssc4 source selection combo box is added before the set point, so it comes first
            // in the section.
            if (_parameterProvider.Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4)
            {
                _switchPointsSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    _parameterProvider.GetSsc4SourceSelectionParameter()));
            }

            _switchPointsSectionVm.AddComponent(_switchPointVm);
        }

        /// <summary>
        /// Builds both a single "Switch point" field and separate SP 1 / SP 2 fields. The single
        /// field and SP 1 are bound to the same set point 1 parameter. The switch mode conditions
        /// choose which set is visible, so the user sees either one point or two.
        /// </summary>
        private void InitializeSwitchPointSectionWithTwoSetPoints()
        {
            // Section 'Switch Points'
            _switchPointsSectionVm = AddSection(new DeviceGroupSectionViewModel("Switch points"));

            // Component 'Switching Logic'
            DeviceGroupTextAndComboBoxViewModel switchModeVm = new DeviceGroupTextAndComboBoxViewModel(_parameterProvider.GetSwitchModeParameter());

            // Component 'SP'
            _switchPointVm = new DeviceGroupTextAndTextBoxViewModel("Switch point", _parameterProvider.GetSetPoint1Parameter());

            // Component 'SP 1'
            _switchPoint1Vm = new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSetPoint1Parameter());

            // Component 'SP 2'
            _switchPoint2Vm = new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSetPoint2Parameter());

            // The unit is read once and shared by all three fields. Later changes arrive through
            // ParameterProvider_ProcessValueUnitChanged.
            if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
            {
                Unit unitFromProcessValueUnitParameter = _parameterProvider.GetUnitFromProcessValueUnitParameter();
                _switchPointVm.Unit = unitFromProcessValueUnitParameter;
                _switchPoint1Vm.Unit = unitFromProcessValueUnitParameter;
                _switchPoint2Vm.Unit = unitFromProcessValueUnitParameter;
            }

            // Component visibilities for component 'SP' and 'SP 1 and SP 2'
            _visConOneSwitchPoint = new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                _parameterProvider.GetSwitchModeParameter().GetStatesWhereOnlyOnePointIsSupported());
            // Both conditions watch the switch mode parameter with complementary state lists from
            // that parameter. A switch mode state in the two-point list drives SP 1, SP 2, the
            // static SP 1/SP 2 teach buttons and the reflector section.
            _visConTwoSwitchPoints = new StateVisibilityCondition(_parameterProvider.GetSwitchModeParameter(),
                _parameterProvider.GetSwitchModeParameter().GetStatesWhereTwoPointsAreSupported());
            _switchPointVm.AddVisibilityCondition(_visConOneSwitchPoint);
            _switchPoint1Vm.AddVisibilityCondition(_visConTwoSwitchPoints);
            _switchPoint2Vm.AddVisibilityCondition(_visConTwoSwitchPoints);

            // Same source selection rule as the one-set-point layout. The add order fixes the
            // order within the section: source selection, switching logic, SP, SP 1, SP 2.
            if (_parameterProvider.Ssc4SourceSelectionParameterIsAssignedAndSscTypeIsSsc4)
            {
                _switchPointsSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    _parameterProvider.GetSsc4SourceSelectionParameter()));
            }

            _switchPointsSectionVm.AddComponent(switchModeVm);
            _switchPointsSectionVm.AddComponent(_switchPointVm);
            _switchPointsSectionVm.AddComponent(_switchPoint1Vm);
            _switchPointsSectionVm.AddComponent(_switchPoint2Vm);
        }

        /// <summary>
        /// The teach functions condition is created first, before the early return. This lets
        /// InitializeTeachBox use it even when no static teach button is built. It stays null when
        /// there is no switch mode parameter.
        /// </summary>
        private void InitializeSwitchPointTeachSection()
        {
            if (_parameterProvider.SwitchModeParameterIsAssigned())
            {
                _visConTeachFunctions = new StateVisibilityCondition(
                    _parameterProvider.GetSwitchModeParameter(),
                    _parameterProvider.GetSwitchModeParameter().GetEachStateExceptDisabled());
            }

            // Without static teach support for either set point, no static teach components are
            // built.
            if (!_commandProvider.SwitchPoint1CanBeTeachedStatic && !_commandProvider.SwitchPoint2CanBeTeachedStatic)
            {
                return;
            }

            // One helper instance is shared by the SP button and, through AddStaticTeachButtonsTo,
            // the SP 1 and SP 2 buttons. It takes the teach channel selection state from the
            // parameter provider.
            var sscTeachHelper = new SscSetPointTeachHelper<TDeviceModel>(DeviceModel,
                _parameterProvider.GetTeachChannelSelectionState(), _coreServices);

            // Command 'SwitchPoint1'
            DeviceGroupButtonViewModel switchPointTeachButtonVm = new DeviceGroupButtonViewModel(_commandProvider.TeachBoxIsAvailable ? "Teach SP static" : "Teach switch point",
                () => sscTeachHelper.TryTeachSetPointStatic(DeviceModel.GetCommand<IStaticTeachSetPoint1Command>()));
            // The single SP teach button follows the same one-point condition as the single SP
            // field.
            switchPointTeachButtonVm.AddVisibilityCondition(_visConOneSwitchPoint);

            // By default the teach buttons sit inside the switch point section. When a teach box
            // exists, they move to their own "Static 1-Point teach-in" section, which is hidden
            // together with the other teach functions through _visConTeachFunctions.
            DeviceGroupSectionViewModel switchPointsTeachSectionVm = _switchPointsSectionVm;
            if (_commandProvider.TeachBoxIsAvailable)
            {
                switchPointsTeachSectionVm = AddSection(new DeviceGroupSectionViewModel("Static 1-Point teach-in"));
                switchPointsTeachSectionVm.VisibilityCondition = _visConTeachFunctions;
            }

            switchPointsTeachSectionVm.AddComponent(switchPointTeachButtonVm);

            // SP 1 and SP 2 buttons are added only when set point 2 can be taught statically.
            if (_commandProvider.SwitchPoint2CanBeTeachedStatic)
            {
                AddStaticTeachButtonsTo(switchPointsTeachSectionVm, sscTeachHelper);
            }
        }

        /// <summary>
        /// The assistant section is built only for non-Ssc4 channels on devices with advanced teach
        /// functions. The title depends on the kind of teach function. Only dynamic functions give
        /// the dynamic title, and otherwise only two-point functions give the two-point title. Any
        /// other mix gives the general advanced title.
        /// </summary>
        private void InitializeTeachBox()
        {
            if (_sscType != SscType.Ssc4 && DeviceModel.HasAdvancedTeachFunctions())
            {
                string title;

                if (DeviceModel.HasOnlyDynamicTeachFunctions())
                {
                    title = TeachBoxTexts.DynamicTeachTitle;
                }
                else if (DeviceModel.HasOnlyTwoPointTeachFunctions())
                {
                    title = TeachBoxTexts.TwoPointTeachTitle;
                }
                else
                {
                    title = TeachBoxTexts.AdvancedTeachTitle;
                }

                DeviceGroupSectionViewModel teachSectionVm = AddSection(
                    new DeviceGroupSectionViewModel(title));

                // The lambda passes this group, the device model, the channel type and the hint
                // texts to the factory each time the button is pressed.
                DeviceGroupButtonViewModel teachBoxStartButtonVm = new DeviceGroupButtonViewModel("Open teach assistant",
                        () => _teachBoxFactory.OpenTeachBoxFor(this, DeviceModel, _sscType, _hintTextCollections));

                teachSectionVm.AddComponent(teachBoxStartButtonVm);
                teachSectionVm.VisibilityCondition = _visConTeachFunctions;
            }
        }

        private void InitializeRetroReflectorSection()
        {
            // The section exists if at least one reflector parameter or the reflector teach
            // command is present. Its components are then added one by one as each is assigned.
            if (!_parameterProvider.MinOneReflectorParameterIsAssigned &&
                !_commandProvider.ReflectorTeachCommandIsAssigned)
            {
                return;
            }

            // This is the general teach helper, not the set point one. It is given the device's
            // apply and cancel teach commands before the teach button can use it.
            var teachHelper = new SensorPlugin.TeachHelper(_coreServices);
            teachHelper.SetApplyTeachCommand(DeviceModel.GetCommand<IApplyTeachCommand>());
            teachHelper.SetCancelTeachCommand(DeviceModel.GetCommand<ICancelTeachCommand>());

            // Section 'Reflector' (depends on state of 'Operate Mode')
            _reflectorSectionVm = AddSection(new DeviceGroupSectionViewModel("Reflector"));

            // Component 'Position'
            if (_parameterProvider.ReflectorPositionParameterIsAssigned())
            {
                _reflectorSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    _parameterProvider.GetReflectorPositionParameter()));
            }

            // Component 'Tolerance'
            if (_parameterProvider.ReflectorToleranceParameterIsAssigned())
            {
                _reflectorSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    _parameterProvider.GetReflectorToleranceParameter()));
            }

            // Component 'Teach Position'
            if (_commandProvider.ReflectorTeachCommandIsAssigned)
            {
                // The reflector teach command is fetched from the provider at click time, not
                // while the section is built.
                _reflectorSectionVm.AddComponent(new DeviceGroupButtonViewModel("Teach position",
                    () => teachHelper.TryTeachStatic(_commandProvider.GetTeachReflectorPositionCommand())));
            }

            // The reflector section follows the two-point switch mode condition.
            _reflectorSectionVm.VisibilityCondition = _visConTwoSwitchPoints;
        }

        /// <summary>
        /// No section of its own: the toggle is appended to the switch point section, after the set
        /// point components. That is why this runs after InitializeSwitchPointSection. The toggle
        /// maps the On and Off states of the Ssc4 auto reset parameter.
        /// </summary>
        private void InitializeAutoResetToggleSwitch()
        {
            // Component Group 'Switching Behavior'
            if (_parameterProvider.Ssc4AutoResetModeParameterIsAssigned)
            {
                _switchPointsSectionVm.AddComponent(new DeviceGroupTextAndToggleSwitchViewModel("Auto reset",
                    _parameterProvider.GetSsc4AutoResetModeParameter(),
                    Ssc4AutoResetModeParameter.States.On, Ssc4AutoResetModeParameter.States.Off));
            }
        }

        /// <summary>
        /// The section exists only when the counter reset command is available. The command is
        /// looked up again on every button press.
        /// </summary>
        private void InitializeSwitchCounterSection()
        {
            if (_commandProvider.SscCounterResetCommandIsAssigned())
            {
                // Section 'Switch Counter'
                DeviceGroupSectionViewModel switchCounterResetVm = AddSection(new DeviceGroupSectionViewModel("Switch counter"));

                // Component 'Reset Switch Counter'
                DeviceGroupButtonViewModel resetCounterCommandButtonVm = new DeviceGroupButtonViewModel(
                    "Reset switch counter",
                    () => _commandProvider.GetSscCounterResetCommand().SendCommandAsync());
                switchCounterResetVm.AddComponent(resetCounterCommandButtonVm);
            }
        }

        /// <summary>
        /// One early check covers the whole section. Each of alignment mode, width mode and width
        /// is then added only if its own parameter is assigned.
        /// </summary>
        private void InitializeHysteresisSection()
        {
            if (!_parameterProvider.MinOneHysteresisParameterIsAssigned)
            {
                return;
            }

            // Section 'Hysteresis'
            _hysteresisSectionVm = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));

            // Component 'Alignment Mode' / 'Norming'
            if (_parameterProvider.SscHysteresisAlignmentModeParameterIsAssigned())
            {
                _hysteresisSectionVm.AddComponent(
                    new DeviceGroupRadioButtonsViewModel(_parameterProvider.GetSscHysteresisAlignmentModeParameter()));
            }

            // Component 'HY Type'
            if (_parameterProvider.SscHysteresisWidthModeParameterIsAssigned())
            {
                _hysteresisSectionVm.AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    _parameterProvider.GetSscHysteresisWidthModeParameter()));
            }

            // Component 'HY Width'
            if (_parameterProvider.SscHysteresisWidthParameterIsAssigned())
            {
                // AddComponent returns the component it was given, so the field keeps a reference.
                // ParameterProvider_ProcessValueUnitChanged can then update the width unit.
                _hysteresisWidthVm = _hysteresisSectionVm.AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(_parameterProvider.GetSscHysteresisWidthParameter()));
                if (_parameterProvider.ProcessValueUnitParameterIsAssigned)
                {
                    _hysteresisWidthVm.Unit = _parameterProvider.GetUnitFromProcessValueUnitParameter();
                }
            }
        }

        /// <summary>
        /// Built unconditionally: every channel is expected to provide a polarity parameter.
        /// </summary>
        private void InitializePolaritySection()
        {
            // Section 'Polarity'
            _polaritySectionVm = AddSection(new DeviceGroupSectionViewModel("Polarity"));

            // Component 'Polarity'
            _polaritySectionVm.AddComponent(
                new DeviceGroupRadioBoxViewModel(_parameterProvider.GetSscPolarityParameter()));
        }

        /// <summary>
        /// The layout depends on enable parameters. With a response or release delay enable
        /// parameter, two separate sections with optional on/off toggles are built. Otherwise one
        /// "Time filter" section holds both delay values and later may hold the minimum pulse
        /// duration.
        /// </summary>
        private void InitializeTimeFilterSection()
        {
            // Not all devices support a common 'Time Filter' section.
            if (_parameterProvider.ResponseOrReleaseDelayEnableParameterIsAssigned)
            {
                // Section 'Response Delay'
                _responseDelaySectionVm = AddSection(new DeviceGroupSectionViewModel("Response delay"));

                // Component 'On'
                if (_parameterProvider.SscResponseDelayEnableParameterIsAssigned())
                {
                    // Both toggles map the Enabled state to on and Disabled to off.
                    _responseDelaySectionVm.AddComponent(
                        new DeviceGroupTextAndToggleSwitchViewModel(_parameterProvider.GetSscResponseDelayEnableParameter(),
                            SscResponseDelayEnabledParameterBase.States.Enabled, SscResponseDelayEnabledParameterBase.States.Disabled));
                }

                // Component 'Time'
                DeviceGroupTextAndTextBoxViewModel responseDelayTimeVm = _responseDelaySectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    "Delay",
                    _parameterProvider.GetSscResponseDelayParameter()));
                // The delay time field's visibility is tied to the Disabled state of the enable
                // parameter, and only when that parameter exists. Without it, the delay field has
                // no condition.
                if (_parameterProvider.SscResponseDelayEnableParameterIsAssigned())
                {
                    responseDelayTimeVm.AddVisibilityCondition(new StateVisibilityCondition(
                        _parameterProvider.GetSscResponseDelayEnableParameter(),
                        SscResponseDelayEnabledParameterBase.States.Disabled));
                }

                // Section 'Release Delay'
                _releaseDelaySectionVm = AddSection(new DeviceGroupSectionViewModel("Release delay"));

                // Component 'On'
                if (_parameterProvider.SscReleaseDelayEnableParameterIsAssigned())
                {
                    _releaseDelaySectionVm.AddComponent(
                        new DeviceGroupTextAndToggleSwitchViewModel(_parameterProvider.GetSscReleaseDelayEnableParameter(),
                            SscReleaseDelayEnabledParameterBase.States.Enabled, SscReleaseDelayEnabledParameterBase.States.Disabled));
                }

                DeviceGroupTextAndTextBoxViewModel releaseDelayTimeVm = _releaseDelaySectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    "Delay",
                    _parameterProvider.GetSscReleaseDelayParameter()));
                // Same rule as the response delay: the condition exists only when the release
                // delay enable parameter is assigned.
                if (_parameterProvider.SscReleaseDelayEnableParameterIsAssigned())
                {
                    releaseDelayTimeVm.AddVisibilityCondition(new StateVisibilityCondition(
                        _parameterProvider.GetSscReleaseDelayEnableParameter(),
                        SscReleaseDelayEnabledParameterBase.States.Disabled));
                }
            }
            else
            {
                // Section 'Time Filter'
                _timeFilterSectionVm = AddSection(new DeviceGroupSectionViewModel("Time filter"));

                // Component 'Response Delay'
                _timeFilterSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    _parameterProvider.GetSscResponseDelayParameter()));

                // Component 'Release Delay'
                _timeFilterSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    _parameterProvider.GetSscReleaseDelayParameter()));
            }
        }

        /// <summary>
        /// This has three outcomes. With an enable or mode parameter, a dedicated section is built.
        /// Otherwise, a plain minimum pulse duration parameter goes into the time filter section.
        /// Without either, nothing is built.
        /// </summary>
        private void InitializeMinPulseDurationModeSection()
        {
            // Not all devices support a common 'Minimum Pulse Duration' section.
            if (_parameterProvider.PulseDurationEnableOrModeParameterIsAssigned)
            {
                // Section 'Minimum Pulse Duration'
                _pulseDurationSectionVm = AddSection(new DeviceGroupSectionViewModel("Minimum pulse duration"));

                // Component 'On'
                if (_parameterProvider.SscMinPulseDurationEnableParameterIsAssigned())
                {
                    _pulseDurationSectionVm.AddComponent(
                        new DeviceGroupTextAndToggleSwitchViewModel(
                            _parameterProvider.GetSscMinPulseDurationEnableParameter(),
                            SscMinPulseDurationEnabledParameterBase.States.Enabled, SscMinPulseDurationEnabledParameterBase.States.Disabled));
                }

                // Component 'Type->Factory'
                if (_parameterProvider.SscMinPulseDurationModeParameterIsAssigned())
                {
                    // Both the mode radio buttons and the duration field are tied to the Disabled
                    // state of the enable parameter, and only when that parameter exists.
                    DeviceGroupRadioButtonsViewModel sscMinPulseDurationModeVm =
                        _pulseDurationSectionVm.AddComponent(new DeviceGroupRadioButtonsViewModel(_parameterProvider.GetSscMinPulseDurationModeParameter()));
                    if (_parameterProvider.SscMinPulseDurationEnableParameterIsAssigned())
                    {
                        sscMinPulseDurationModeVm.AddVisibilityCondition(new StateVisibilityCondition(
                            _parameterProvider.GetSscMinPulseDurationEnableParameter(),
                            SscMinPulseDurationEnabledParameterBase.States.Disabled));
                    }
                }

                // Component 'Duration'
                DeviceGroupTextAndTextBoxViewModel sscMinPulseDurationValueVm = _pulseDurationSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    "Duration",
                    _parameterProvider.GetSscMinPulseDurationParameter()));
                if (_parameterProvider.SscMinPulseDurationEnableParameterIsAssigned())
                {
                    sscMinPulseDurationValueVm.AddVisibilityCondition(new StateVisibilityCondition(
                        _parameterProvider.GetSscMinPulseDurationEnableParameter(),
                        SscMinPulseDurationEnabledParameterBase.States.Disabled));
                }
            }
            else if (_parameterProvider.SscMinPulseDurationParameterIsAssigned())
            {
                // Section 'Time Filter', which InitializeTimeFilterSection creates only without the
                // delay enable parameters.
                if (_parameterProvider.ResponseOrReleaseDelayEnableParameterIsAssigned)
                {
                    // This reaches the time filter section only if it exists. When the delay
                    // enable parameters are assigned, InitializeTimeFilterSection built separate
                    // delay sections instead, so the section is created here. In the other case
                    // the existing section receives the component after the two delay values.
                    _timeFilterSectionVm = AddSection(new DeviceGroupSectionViewModel("Time filter"));
                }

                // Component 'Minimum Pulse Duration'
                _timeFilterSectionVm.AddComponent(new DeviceGroupTextAndTextBoxViewModel(
                    _parameterProvider.GetSscMinPulseDurationParameter()));
            }
        }

        /// <summary>
        /// Both labels use the "static" wording only when a teach box exists, matching the single
        /// SP button. Each button fetches its set point command from the command provider at click
        /// time. The two-point condition makes them appear together with the SP 1 and SP 2 fields.
        /// </summary>
        private void AddStaticTeachButtonsTo(DeviceGroupSectionViewModel sectionToAddStaticTeachButtons, SscSetPointTeachHelper<TDeviceModel> sscTeachHelper)
        {
            string setPoint1Translation = _commandProvider.TeachBoxIsAvailable ? "Teach SP 1 static" : "Teach switch point 1";
            string setPoint2Translation = _commandProvider.TeachBoxIsAvailable ? "Teach SP 2 static" : "Teach switch point 2";
            // Command 'SwitchPoint1'
            DeviceGroupButtonViewModel setPoint1TeachButton = new DeviceGroupButtonViewModel(setPoint1Translation,
                () => sscTeachHelper.TryTeachSetPointStatic(_commandProvider.GetStaticTeachSetPoint1Command()));

            // Command 'SwitchPoint2'
            DeviceGroupButtonViewModel setPoint2TeachButton = new DeviceGroupButtonViewModel(setPoint2Translation,
                () => sscTeachHelper.TryTeachSetPointStatic(_commandProvider.GetStaticTeachSetPoint2Command()));

            // When the two-set-point layout was not built, _visConTwoSwitchPoints is still null at
            // this point.
            setPoint1TeachButton.AddVisibilityCondition(_visConTwoSwitchPoints);
            setPoint2TeachButton.AddVisibilityCondition(_visConTwoSwitchPoints);
            sectionToAddStaticTeachButtons.AddComponent(setPoint1TeachButton);
            sectionToAddStaticTeachButtons.AddComponent(setPoint2TeachButton);
        }

        /// <summary>
        /// Help ids are optional. With no HelpIdSet nothing is assigned. Otherwise each id list is
        /// attached to its section only when the list has entries and the section was actually
        /// created. For example, an empty Hysteresis list or a device without hysteresis parameters
        /// leaves that section without help.
        /// </summary>
        private void AssignHelpIds()
        {
            if (_helpIdSet == null)
            {
                return;
            }

            // Switch mode help also requires the switch mode parameter. A one-set-point switch
            // point section without it gets no switch mode help.
            if (!_helpIdSet.SwitchModes.IsNullOrEmpty() && _switchPointsSectionVm != null &&
                _parameterProvider.SwitchModeParameterIsAssigned())
            {
                _helpTipServiceAllocator.Assign(_switchPointsSectionVm, _helpIdSet.SwitchModes);
            }

            if (!_helpIdSet.Hysteresis.IsNullOrEmpty() && _hysteresisSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_hysteresisSectionVm, _helpIdSet.Hysteresis);
            }

            if (!_helpIdSet.Polarity.IsNullOrEmpty() && _polaritySectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_polaritySectionVm, _helpIdSet.Polarity);
            }

            // The time filter id goes only to the combined "Time filter" section. The separate
            // response and release delay sections use their own ids below.
            if (!_helpIdSet.TimeFilter.IsNullOrEmpty() && _timeFilterSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_timeFilterSectionVm, _helpIdSet.TimeFilter);
            }

            if (!_helpIdSet.Reflector.IsNullOrEmpty() && _reflectorSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_reflectorSectionVm, _helpIdSet.Reflector);
            }

            if (!_helpIdSet.ResponseDelay.IsNullOrEmpty() && _responseDelaySectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_responseDelaySectionVm, _helpIdSet.ResponseDelay);
            }

            if (!_helpIdSet.ReleaseDelay.IsNullOrEmpty() && _releaseDelaySectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_releaseDelaySectionVm, _helpIdSet.ReleaseDelay);
            }

            // The property name is used as spelled in HelpIdSet.
            if (!_helpIdSet.MinumumPulseDuration.IsNullOrEmpty() && _pulseDurationSectionVm != null)
            {
                _helpTipServiceAllocator.Assign(_pulseDurationSectionVm, _helpIdSet.MinumumPulseDuration);
            }
        }

        #endregion
    }
}
