/*
 * Provides the shared base of a teach panel view model: it connects the device's set-point,
 * teach-point, teach-flag, teach-state and teach-quality parameters to bindable text and enable
 * flags. The constructor looks up each optional parameter on the device model, lets the derived
 * class build its state machine and teach buttons, and sets the first hint text. Parameter change
 * events are subscribed on activation and removed on deactivation. Each event either raises a
 * property change for the matching text or runs OnStateMachineChanged, which maps the current
 * StateMachine state and SscType to a hint. Choosing another set point detaches the value
 * handlers, reloads the parameters and buttons, and reattaches the handlers.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Teaching;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.TeachBox.SetPointSelection;
using Ralrarex.Visuals.SensorPlugin.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Caliburn.Micro;
using Stateless;
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachViewModels
{
    /// <summary>
    /// Derived classes supply the StateMachine, the teach buttons, whether set point selection is
    /// shown and whether apply is supported. The base class owns the parameter wiring and the text
    /// shown in the view.
    /// </summary>
    public abstract class TeachBaseViewModel : Screen, ITabItem, IHaveHelpTip
    {
        /// <summary>
        /// 1000 ms, that is one second, available to derived teach button handling.
        /// </summary>
        protected const int TeachButtonStateDelayTimeMs = 1000;
        private readonly INotificationService _notificationService;

        /// <summary>
        /// The source of every parameter and command used here; all lookups first check
        /// IsParameterAttached, except the set point lookups.
        /// </summary>
        protected readonly IDeviceModel DeviceModel;
        protected readonly IHintTextCollection HintTextCollection;
        /// <summary>
        /// Picks which switching signal channel's set point parameters are loaded and which channel
        /// is written to the teach channel selection parameter.
        /// </summary>
        protected readonly SscType SscType;

        private bool _applyTeachIsEnabled;
        private bool _cancelTeachIsEnabled;
        private bool _teachButton1IsEnabled = true;
        private bool _teachButton2IsEnabled = true;
        private string _hintText;
        private INumericParameter _setPoint1Parameter;
        private INumericParameter _setPoint2Parameter;
        private INumericParameter _spTp1Parameter;
        private INumericParameter _spTp2Parameter;

        private ITeachChannelSelectionParameter _teachChannelSelectionParameter;
        private bool _teachFailed;
        private ITeachFlagSp2Parameter _teachFlagSp2Parameter;
        private ITeachModeParameter _teachModeParameter;
        private ITeachQualityParameter _teachQualityParameter;
        private bool _teachSucceeded;
        /// <summary>
        /// Null when the device has no teach state parameter; its ActualStateTitle is shown through
        /// TeachStateText.
        /// </summary>
        protected ITeachStateParameter ActualTeachStateParameter;
        protected TeachStates ApplyTeachState;
        /// <summary>
        /// Holds the last choice from SetPointSelectionVm; it is written before the parameters and
        /// buttons are reloaded, so the derived InitTeachButtons sees the new value.
        /// </summary>
        protected SetPointType SelectedSpType;
        /// <summary>
        /// Built by the derived InitStateMachine; OnStateMachineChanged reads its State to pick the
        /// hint text.
        /// </summary>
        protected StateMachine<TeachStates, TeachEvents> StateMachine;
        protected ITeachFlagSp1Parameter TeachFlagSp1Parameter;
        protected ITeachFlagSp1Tp1Parameter TeachFlagSp1Tp1Parameter;
        protected ITeachFlagSp1Tp2Parameter TeachFlagSp1Tp2Parameter;

        /// <summary>
        /// The order of the init calls matters. HelpTipService is assigned before InitHelpTip uses
        /// it. InitTeachModeParameter runs before InitSetPointParameters, because
        /// TwoSetPointsAreOnTeaching reads the teach mode parameter. InitTeachButtons and
        /// InitStateMachine are abstract and run before the derived constructor body, so they can
        /// rely only on base state that has already been set.
        /// </summary>
        protected TeachBaseViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection,
            IHelpTipService helpTipService, INotificationService notificationService)
        {
            DeviceModel = deviceModel;
            SscType = sscType;
            HintTextCollection = hintTextCollection;
            _notificationService = notificationService;
            HelpTipService = helpTipService;

            InitHelpTip();
            InitStateMachine();
            InitTeachModeParameter();
            InitTeachPointParameters();
            InitTeachStateParameter();
            InitTeachChannelSelectionParameter();
            InitSetPointParameters();
            InitTeachQualityParameter();
            InitTeachPointOffsetParameter();
            InitTeachFlagParameters();
            InitTeachButtons();
            InitSetPointSelectionIfNeeded();
            // Sets the first hint text from the state machine's initial state.
            OnStateMachineChanged();
        }
        
        /// <summary>
        /// Null when the device has no teach point offset parameter.
        /// </summary>
        public NumericBoxViewModel TeachPointOffsetVm { get; private set; }

        /// <summary>
        /// Stays null unless the derived class reports SetPointSelectionIsNeeded.
        /// </summary>
        public SetPointSelectionViewModel SetPointSelectionVm { get; protected set; }

        public TeachButtonWithStateHandlerViewModel TeachButton1Vm { get; protected set; }

        public TeachButtonWithStateHandlerViewModel TeachButton2Vm { get; protected set; }

        public IHelpTipService HelpTipService { get; set; }
        
        public string HelpId { get; set; }
        
        public bool HelpIsValid { get; set; }

        /// <summary>
        /// Reads "Switch point 1:" when a teach mode parameter exists and single point mode is not
        /// active; otherwise it reads "Switch point:".
        /// </summary>
        public string SetPoint1Title => CreateSetPoint1Title();

        /// <summary>
        /// With no second set point this yields just ":", because the null title is replaced by an
        /// empty string.
        /// </summary>
        public string SetPoint2Title => ((_setPoint2Parameter as IHaveTitle)?.Title ?? string.Empty) + ":";

        public string SetPoint1ValueText => CreateValueTextFor(_setPoint1Parameter);

        public string SetPoint2ValueText => CreateValueTextFor(_setPoint2Parameter);

        /// <summary>
        /// A missing teach point parameter gives a null title, and concatenating null with ":"
        /// gives ":".
        /// </summary>
        public string TeachPoint1Title => (_spTp1Parameter as IHaveTitle)?.Title + ":";

        public string TeachPoint2Title => (_spTp2Parameter as IHaveTitle)?.Title + ":";

        /// <summary>
        /// Empty when the teach point parameter is absent; otherwise it is the scaled value
        /// followed by the unit description.
        /// </summary>
        public string TeachPoint1ValueText => CreateValueTextFor(_spTp1Parameter);

        public string TeachPoint2ValueText => CreateValueTextFor(_spTp2Parameter);

        /// <summary>
        /// Needs ActualTeachStateParameter, which is only assigned when the device has a teach
        /// state parameter.
        /// </summary>
        public string TeachStateText => ActualTeachStateParameter.ActualStateTitle;

        /// <summary>
        /// Null when the device has no teach quality parameter.
        /// </summary>
        public string TeachQualityText => _teachQualityParameter?.ActualStateTitle;

        /// <summary>
        /// The teach mode parameter is read only when the device reports dynamic teach for two set
        /// points, because &amp;&amp; stops at a false first operand.
        /// </summary>
        public bool TwoSetPointsAreOnTeaching =>
            DeviceModel.HasDynamicTeachForTwoSetPoints() && _teachModeParameter.TwoPointOrWindowIsActive();

        public bool TwoSetPointsAreOnTeachingOrTeachPointsAreAvailable =>
            TwoSetPointsAreOnTeaching || TeachPointsAreAvailable;
        
        public bool SetPoint2IsAvailable => _setPoint2Parameter != null;

        /// <summary>
        /// True only when both teach point parameters are attached.
        /// </summary>
        public bool TeachPointsAreAvailable => _spTp1Parameter != null && _spTp2Parameter != null;

        public bool TeachFinished => TeachSucceeded || TeachFailed;

        protected abstract bool SetPointSelectionIsNeeded { get; }

        public string TeachSucceededMessage => TeachBoxTexts.TeachSucceededMessage;

        public string TeachFailedMessage => TeachBoxTexts.TeachFailedMessage;

        public bool TeachSucceeded
        {
            get => _teachSucceeded;
            set
            {
                // TeachFinished is derived from this flag, so the view is told it changed as well.
                Set(ref _teachSucceeded, value);
                NotifyOfPropertyChange("TeachFinished");
            }
        }

        public bool TeachFailed
        {
            get => _teachFailed;
            set
            {
                // Also raises TeachFinished, so a view bound to it updates when either result flag
                // changes.
                Set(ref _teachFailed, value);
                NotifyOfPropertyChange("TeachFinished");
            }
        }

        public bool TeachButton1IsEnabled
        {
            get => _teachButton1IsEnabled;
            set => Set(ref _teachButton1IsEnabled, value);
        }

        public bool TeachButton2IsEnabled
        {
            get => _teachButton2IsEnabled;
            set => Set(ref _teachButton2IsEnabled, value);
        }

        public bool CancelTeachIsEnabled
        {
            get => _cancelTeachIsEnabled;
            set => Set(ref _cancelTeachIsEnabled, value);
        }

        public bool ApplyTeachIsEnabled
        {
            get => _applyTeachIsEnabled;
            set => Set(ref _applyTeachIsEnabled, value);
        }

        public string HintText
        {
            get => _hintText;
            set => Set(ref _hintText, value);
        }

        /// <summary>
        /// Removes the handlers added in OnActivate or OnSelectedSpChanged and disposes the child
        /// view models. The second teach flag was hooked with the first flag's handler, so the same
        /// handler is removed from it. The set point 1 parameter and both teach button view models
        /// are used without a null check, so they must exist.
        /// </summary>
        public void Dispose()
        {
            _setPoint1Parameter.ValueChanged -= SetPoint1Parameter_ValueChanged;
            if (TeachFlagSp1Parameter != null)
            {
                TeachFlagSp1Parameter.ValueChanged -= TeachFlagSp1Parameter_ValueChanged;
            }

            if (_teachFlagSp2Parameter != null)
            {
                _teachFlagSp2Parameter.ValueChanged -= TeachFlagSp1Parameter_ValueChanged;
            }

            if (TeachFlagSp1Tp1Parameter != null)
            {
                TeachFlagSp1Tp1Parameter.ValueChanged -= TeachFlagSp1Tp1Parameter_ValueChanged;
            }

            if (TeachFlagSp1Tp2Parameter != null)
            {
                TeachFlagSp1Tp2Parameter.ValueChanged -= TeachFlagSp1Tp2Parameter_ValueChanged;
            }

            if (ActualTeachStateParameter != null)
            {
                ActualTeachStateParameter.ValueChanged -= ActualTeachStateParameter_ValueChanged;
            }

            if (_setPoint2Parameter != null)
            {
                _setPoint2Parameter.ValueChanged -= SetPoint2Parameter_ValueChanged;
            }

            if (_spTp1Parameter != null)
            {
                _spTp1Parameter.ValueChanged -= SpTp1Parameter_ValueChanged;
            }

            if (_spTp2Parameter != null)
            {
                _spTp2Parameter.ValueChanged -= SpTp2Parameter_ValueChanged;
            }

            if (SetPointSelectionVm != null)
            {
                SetPointSelectionVm.PropertyChanged -= SetPointSelectionVm_PropertyChanged;
                SetPointSelectionVm.Dispose();
            }

            TeachPointOffsetVm?.Dispose();
            TeachButton1Vm.Dispose();
            TeachButton2Vm.Dispose();
        }

        public abstract bool ApplyTeachIsSupported { get; }

        /// <summary>
        /// The user is notified before the command is sent, so the notice shows even while the send
        /// is still awaited. Derived classes may override this to add their own steps.
        /// </summary>
        public virtual async Task CancelTeachAsync()
        {
            var cancelTeachCommand = DeviceModel.GetCommand<ICancelTeachCommand>();
            _notificationService.NotifyInfo(
                $"{cancelTeachCommand.Title} sent to device.",
                "Command was sent to device.",
                new DisplayOptions(DisplayDuration.For5Seconds), 
                null);
            await cancelTeachCommand.SendCommandAsync();
        }

        /// <summary>
        /// Apply, cancel and both teach buttons are disabled before the command is sent, so no
        /// second teach action can start while apply is in flight. Nothing here enables them again.
        /// </summary>
        public async Task ApplyTeachAsync()
        {
            DisableAllTeachButtons();
            var applyTeachCommand = DeviceModel.GetCommand<IApplyTeachCommand>();
            _notificationService.NotifyInfo(
                $"{applyTeachCommand.Title} sent to device.",
                "Command was sent to device.",
                new DisplayOptions(DisplayDuration.For5Seconds), 
                null);
            await applyTeachCommand.SendCommandAsync();
        }

        /// <summary>
        /// Clears both result flags, which also clears TeachFinished, and enables teach button 1.
        /// It then fires Restarted. Stateless throws if the current state has no transition for
        /// that trigger. The hint text is refreshed last so it matches the state reached.
        /// </summary>
        public void RestartButtonPressed()
        {
            TeachSucceeded = false;
            TeachFailed = false;
            TeachButton1Vm.IsEnabled = true;
            StateMachine.Fire(TeachEvents.Restarted);
            OnStateMachineChanged();
        }

        /// <summary>
        /// Shows the help tip only when the argument is an IHavePopup; any other argument,
        /// including null, is ignored.
        /// </summary>
        public void HelpTipButtonPressed(object args)
        {
            if (!(args is IHavePopup popup))
            {
                return;
            }

            HelpTipService.Show(HelpId, popup);
        }

        /// <summary>
        /// In Succeeded or Failed the hint is left unchanged, so the last hint stays visible beside
        /// the result message. Every other state looks up its hint by state and channel.
        /// </summary>
        protected virtual void OnStateMachineChanged()
        {
            if (StateMachine.State == TeachStates.Succeeded ||
                StateMachine.State == TeachStates.Failed)
            {
                return;
            }

            HintText = HintTextCollection.GetHintFor(StateMachine.State, SscType);
        }

        /// <summary>
        /// Each handler is attached only when its source exists. OnDeactivate removes the same set,
        /// so repeated activation cycles do not stack handlers.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            if (SetPointSelectionVm != null)
            {
                SetPointSelectionVm.PropertyChanged += SetPointSelectionVm_PropertyChanged;
            }

            if (_spTp1Parameter != null)
            {
                _spTp1Parameter.ValueChanged += SpTp1Parameter_ValueChanged;
            }

            if (_spTp2Parameter != null)
            {
                _spTp2Parameter.ValueChanged += SpTp2Parameter_ValueChanged;
            }

            if (TeachFlagSp1Parameter != null)
            {
                TeachFlagSp1Parameter.ValueChanged += TeachFlagSp1Parameter_ValueChanged;
            }

            // Changes of the second teach flag go through the first flag's handler, so both flags
            // call OnTeachFlagSp1ParameterChanged.
            if (_teachFlagSp2Parameter != null)
            {
                _teachFlagSp2Parameter.ValueChanged += TeachFlagSp1Parameter_ValueChanged;
            }

            if (TeachFlagSp1Tp1Parameter != null)
            {
                TeachFlagSp1Tp1Parameter.ValueChanged += TeachFlagSp1Tp1Parameter_ValueChanged;
            }

            if (TeachFlagSp1Tp2Parameter != null)
            {
                TeachFlagSp1Tp2Parameter.ValueChanged += TeachFlagSp1Tp2Parameter_ValueChanged;
            }

            if (ActualTeachStateParameter != null)
            {
                ActualTeachStateParameter.ValueChanged += ActualTeachStateParameter_ValueChanged;
            }

            if (_teachQualityParameter != null)
            {
                _teachQualityParameter.ValueChanged += TeachQualityParameter_ValueChanged;
            }

            if (_setPoint1Parameter != null)
            {
                _setPoint1Parameter.ValueChanged += SetPoint1Parameter_ValueChanged;
            }

            if (_setPoint2Parameter != null)
            {
                _setPoint2Parameter.ValueChanged += SetPoint2Parameter_ValueChanged;
            }
        }

        /// <summary>
        /// Mirrors OnActivate handler by handler, so a deactivated screen no longer reacts to
        /// device parameter changes.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            if (SetPointSelectionVm != null)
            {
                SetPointSelectionVm.PropertyChanged -= SetPointSelectionVm_PropertyChanged;
            }

            if (_spTp1Parameter != null)
            {
                _spTp1Parameter.ValueChanged -= SpTp1Parameter_ValueChanged;
            }

            if (_spTp2Parameter != null)
            {
                _spTp2Parameter.ValueChanged -= SpTp2Parameter_ValueChanged;
            }

            if (TeachFlagSp1Parameter != null)
            {
                TeachFlagSp1Parameter.ValueChanged -= TeachFlagSp1Parameter_ValueChanged;
            }

            if (_teachFlagSp2Parameter != null)
            {
                _teachFlagSp2Parameter.ValueChanged -= TeachFlagSp1Parameter_ValueChanged;
            }

            if (TeachFlagSp1Tp1Parameter != null)
            {
                TeachFlagSp1Tp1Parameter.ValueChanged -= TeachFlagSp1Tp1Parameter_ValueChanged;
            }

            if (TeachFlagSp1Tp2Parameter != null)
            {
                TeachFlagSp1Tp2Parameter.ValueChanged -= TeachFlagSp1Tp2Parameter_ValueChanged;
            }

            if (ActualTeachStateParameter != null)
            {
                ActualTeachStateParameter.ValueChanged -= ActualTeachStateParameter_ValueChanged;
            }

            if (_teachQualityParameter != null)
            {
                _teachQualityParameter.ValueChanged -= TeachQualityParameter_ValueChanged;
            }

            if (_setPoint1Parameter != null)
            {
                _setPoint1Parameter.ValueChanged -= SetPoint1Parameter_ValueChanged;
            }

            if (_setPoint2Parameter != null)
            {
                _setPoint2Parameter.ValueChanged -= SetPoint2Parameter_ValueChanged;
            }
        }

        protected abstract void InitStateMachine();
        
        /// <summary>
        /// Runs when the device's teach state value changes. It refreshes the hint and tells the
        /// view that TeachStateText changed. Overrides can move the state machine before calling
        /// this base version.
        /// </summary>
        protected virtual void OnTeachStateParameterChanged()
        {
            OnStateMachineChanged();
            NotifyOfPropertyChange("TeachStateText");
        }

        /// <summary>
        /// Refreshes only the hint; overrides can react to the flag before doing so.
        /// </summary>
        protected virtual void OnTeachFlagSp1ParameterChanged()
        {
            OnStateMachineChanged();
        }

        protected virtual void OnTeachFlagSp1Tp1ParameterChanged()
        {
            OnStateMachineChanged();
        }

        protected virtual void OnTeachFlagSp1Tp2ParameterChanged()
        {
            OnStateMachineChanged();
        }

        protected abstract void InitTeachButtons();

        /// <summary>
        /// Clears all four enable flags at once, which the view uses to block further teach input.
        /// </summary>
        private void DisableAllTeachButtons()
        {
            ApplyTeachIsEnabled = false;
            CancelTeachIsEnabled = false;
            TeachButton1IsEnabled = false;
            TeachButton2IsEnabled = false;
        }

        /// <summary>
        /// Writes the selected channel into the device parameter. A SscType outside Ssc1 to Ssc3
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private void SetSscTypeToTeachChannelSelectionParameter()
        {
            switch (SscType)
            {
                case SscType.Ssc1:
                    _teachChannelSelectionParameter.SetActiveState(TeachChannelSelectionParameter.States.Ssc1);
                    break;
                case SscType.Ssc2:
                    _teachChannelSelectionParameter.SetActiveState(TeachChannelSelectionParameter.States.Ssc2);
                    break;
                case SscType.Ssc3:
                    _teachChannelSelectionParameter.SetActiveState(TeachChannelSelectionParameter.States.Ssc3);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(SscType));
            }
        }

        /// <summary>
        /// HelpIsValid records whether the help source exists for the fixed id, so the view can
        /// decide whether to offer the help tip.
        /// </summary>
        private void InitHelpTip()
        {
            HelpId = "Visuals.Teach.TeachPointOffset";
            HelpIsValid = HelpTipService.CheckHelpSource(HelpId);
        }

        /// <summary>
        /// The selection offers set point 1 and set point 2, in that order.
        /// </summary>
        private void InitSetPointSelectionIfNeeded()
        {
            if (!SetPointSelectionIsNeeded)
            {
                return;
            }
            
            SetPointSelectionVm = new SetPointSelectionViewModel(new System.Collections.Generic.List<SetPointType>
            {
                SetPointType.SetPoint1,
                SetPointType.SetPoint2,
            });
        }

        /// <summary>
        /// Each teach point is loaded only if attached. When one is missing its field keeps its
        /// previous value, which is null on first construction.
        /// </summary>
        private void InitTeachPointParameters()
        {
            if (DeviceModel.IsParameterAttached<ISp1Tp1Parameter>())
            {
                _spTp1Parameter = DeviceModel.GetParameter<ISp1Tp1Parameter>();
            }

            if (DeviceModel.IsParameterAttached<ISp1Tp2Parameter>())
            {
                _spTp2Parameter = DeviceModel.GetParameter<ISp1Tp2Parameter>();
            }
        }

        /// <summary>
        /// Each flag is optional; a null flag is skipped when handlers are attached and removed.
        /// </summary>
        private void InitTeachFlagParameters()
        {
            if (DeviceModel.IsParameterAttached<ITeachFlagSp1Parameter>())
            {
                TeachFlagSp1Parameter = DeviceModel.GetParameter<ITeachFlagSp1Parameter>();
            }

            if (DeviceModel.IsParameterAttached<ITeachFlagSp2Parameter>())
            {
                _teachFlagSp2Parameter = DeviceModel.GetParameter<ITeachFlagSp2Parameter>();
            }

            if (DeviceModel.IsParameterAttached<ITeachFlagSp1Tp1Parameter>())
            {
                TeachFlagSp1Tp1Parameter = DeviceModel.GetParameter<ITeachFlagSp1Tp1Parameter>();
            }

            if (DeviceModel.IsParameterAttached<ITeachFlagSp1Tp2Parameter>())
            {
                TeachFlagSp1Tp2Parameter = DeviceModel.GetParameter<ITeachFlagSp1Tp2Parameter>();
            }
        }

        /// <summary>
        /// Without the parameter there is nothing to write, so the channel setting is skipped.
        /// </summary>
        private void InitTeachChannelSelectionParameter()
        {
            if (!DeviceModel.IsParameterAttached<ITeachChannelSelectionParameter>())
            {
                return;
            }

            _teachChannelSelectionParameter =
                DeviceModel.GetParameter<ITeachChannelSelectionParameter>();
            SetSscTypeToTeachChannelSelectionParameter();
        }

        private void InitTeachStateParameter()
        {
            if (!DeviceModel.IsParameterAttached<ITeachStateParameter>())
            {
                return;
            }

            ActualTeachStateParameter = DeviceModel.GetParameter<ITeachStateParameter>();
        }

        private void InitTeachModeParameter()
        {
            if (!DeviceModel.IsParameterAttached<ITeachModeParameter>())
            {
                return;
            }

            _teachModeParameter = DeviceModel.GetParameter<ITeachModeParameter>();
        }
        
        private void InitTeachQualityParameter()
        {
            if (!DeviceModel.IsParameterAttached<ITeachQualityParameter>())
            {
                return;
            }

            _teachQualityParameter = DeviceModel.GetParameter<ITeachQualityParameter>();
        }

        /// <summary>
        /// The offset editor is created only when the device has the offset parameter, which leaves
        /// TeachPointOffsetVm null otherwise.
        /// </summary>
        private void InitTeachPointOffsetParameter()
        {
            if (!DeviceModel.IsParameterAttached<ITeachPointOffsetParameter>())
            {
                return;
            }

            TeachPointOffsetVm =
                new NumericBoxViewModel(DeviceModel.GetParameter<ITeachPointOffsetParameter>());
        }

        /// <summary>
        /// Set point 1 for the channel is fetched with no attach check, so the device must provide
        /// it. Set point 2 is fetched only while TwoSetPointsAreOnTeaching is true, which depends
        /// on the teach mode parameter already being loaded. For example, Ssc2 with two-point teach
        /// active loads both Ssc2 set points.
        /// </summary>
        private void InitSetPointParameters()
        {
            switch (SscType)
            {
                case SscType.Ssc1:
                    _setPoint1Parameter = DeviceModel.GetParameter<ISsc1SetPoint1Parameter>();

                    if (TwoSetPointsAreOnTeaching)
                    {
                        _setPoint2Parameter = DeviceModel.GetParameter<ISsc1SetPoint2Parameter>();
                    }

                    break;
                case SscType.Ssc2:
                    _setPoint1Parameter = DeviceModel.GetParameter<ISsc2SetPoint1Parameter>();

                    if (TwoSetPointsAreOnTeaching)
                    {
                        _setPoint2Parameter = DeviceModel.GetParameter<ISsc2SetPoint2Parameter>();
                    }

                    break;
                case SscType.Ssc3:
                    _setPoint1Parameter = DeviceModel.GetParameter<ISsc3SetPoint1Parameter>();

                    if (TwoSetPointsAreOnTeaching)
                    {
                        _setPoint2Parameter = DeviceModel.GetParameter<ISsc3SetPoint2Parameter>();
                    }

                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(SscType));
            }
        }

        /// <summary>
        /// The numbered title is used only when a teach mode parameter exists and it reports that
        /// single point mode is not active.
        /// </summary>
        private string CreateSetPoint1Title()
        {
            if (_teachModeParameter != null && !_teachModeParameter.SinglePointIsActive())
            {
                return "Switch point 1:";
            }

            return "Switch point:";
        }

        /// <summary>
        /// Handlers are removed before the parameters are reloaded and added again afterwards.
        /// Without this, a replaced parameter would keep calling this view model and the new one
        /// would never update the text. Set point 1 is used without a null check, as the reload
        /// always assigns it.
        /// </summary>
        private void OnSelectedSpChanged(SetPointType newSpType)
        {
            SelectedSpType = newSpType;

            _setPoint1Parameter.ValueChanged -= SetPoint1Parameter_ValueChanged;
            if (_setPoint2Parameter != null)
            {
                _setPoint2Parameter.ValueChanged -= SetPoint2Parameter_ValueChanged;
            }

            if (_spTp1Parameter != null)
            {
                _spTp1Parameter.ValueChanged -= SpTp1Parameter_ValueChanged;
            }

            if (_spTp2Parameter != null)
            {
                _spTp2Parameter.ValueChanged -= SpTp2Parameter_ValueChanged;
            }

            // Set points, teach points and buttons are rebuilt in this order, and all of it
            // happens after SelectedSpType is updated.
            InitSetPointParameters();
            InitTeachPointParameters();
            InitTeachButtons();

            _setPoint1Parameter.ValueChanged += SetPoint1Parameter_ValueChanged;
            if (_setPoint2Parameter != null)
            {
                _setPoint2Parameter.ValueChanged += SetPoint2Parameter_ValueChanged;
            }

            if (_spTp1Parameter != null)
            {
                _spTp1Parameter.ValueChanged += SpTp1Parameter_ValueChanged;
            }

            if (_spTp2Parameter != null)
            {
                _spTp2Parameter.ValueChanged += SpTp2Parameter_ValueChanged;
            }

            // All eight titles and value texts are raised, because any of the underlying
            // parameters may have been replaced.
            NotifyOfPropertyChange("SetPoint1Title");
            NotifyOfPropertyChange("SetPoint1ValueText");
            NotifyOfPropertyChange("SetPoint2Title");
            NotifyOfPropertyChange("SetPoint2ValueText");
            NotifyOfPropertyChange("TeachPoint1Title");
            NotifyOfPropertyChange("TeachPoint1ValueText");
            NotifyOfPropertyChange("TeachPoint2Title");
            NotifyOfPropertyChange("TeachPoint2ValueText");
        }

        private void TeachFlagSp1Tp1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            OnTeachFlagSp1Tp1ParameterChanged();
        }

        private void TeachFlagSp1Tp2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            OnTeachFlagSp1Tp2ParameterChanged();
        }

        private void ActualTeachStateParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            OnTeachStateParameterChanged();
        }

        /// <summary>
        /// Only a SelectedSetPoint change triggers a reload; other property changes from the
        /// selection view model are ignored.
        /// </summary>
        private void SetPointSelectionVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("SelectedSetPoint"))
            {
                OnSelectedSpChanged(SetPointSelectionVm.SelectedSetPoint);
            }
        }

        /// <summary>
        /// Value changes only refresh the bound text; the parameter itself is read again through
        /// the getter.
        /// </summary>
        private void SetPoint1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            NotifyOfPropertyChange("SetPoint1ValueText");
        }

        private void SetPoint2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            NotifyOfPropertyChange("SetPoint2ValueText");
        }

        private void SpTp1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            NotifyOfPropertyChange("TeachPoint1ValueText");
        }

        private void SpTp2Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            NotifyOfPropertyChange("TeachPoint2ValueText");
        }

        /// <summary>
        /// Handles both the first and the second teach flag.
        /// </summary>
        private void TeachFlagSp1Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            OnTeachFlagSp1ParameterChanged();
        }

        /// <summary>
        /// Only the text is refreshed; the quality does not affect the state machine here.
        /// </summary>
        private void TeachQualityParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            NotifyOfPropertyChange("TeachQualityText");
        }

        /// <summary>
        /// For example, a parameter with a scaled value of 12.5 gives the number string, a space,
        /// then the unit description. A null parameter gives an empty string. The parameter must
        /// also implement IHaveUnit, or the cast throws InvalidCastException.
        /// </summary>
        private static string CreateValueTextFor(INumericParameter parameter)
        {
            return parameter != null
                ? $"{parameter.ScaledValue.ToNumberString()} {((IHaveUnit) parameter).Unit.GetDescription()}"
                : string.Empty;
        }
    }
}
