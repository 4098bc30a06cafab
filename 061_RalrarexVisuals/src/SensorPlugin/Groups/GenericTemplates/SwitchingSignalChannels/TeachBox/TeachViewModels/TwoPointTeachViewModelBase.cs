/*
 * Base for the static two-point teach view models. It builds a Stateless state machine that takes
 * a teach from the first point, through the second point and an apply step, to success or failure.
 * It then maps the current state onto which buttons are enabled. Derived classes create the
 * buttons and fire the Taught, NotTaught and Applied events from device parameters. This class
 * fires Canceled for an idle teach state and Failed for an error state. Whether a set point must
 * be selected depends on the device having a SetPoint2 parameter for the channel's SscType.
 */
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Stateless;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

public abstract class TwoPointTeachViewModelBase : TeachBaseViewModel, IDisposable
{
    /// <summary>
    /// Short aliases for the TeachStates values used in the state configuration below.
    /// </summary>
    private const TeachStates SucceededState = TeachStates.Succeeded;
    private const TeachStates FailedState = TeachStates.Failed;
    private const TeachStates TeachTp1State = TeachStates.TeachTp1;
    private const TeachStates TeachTp2State = TeachStates.TeachTp2;
    public abstract override string DisplayName { get; }

    protected abstract override void InitTeachButtons();

    protected TwoPointTeachViewModelBase(
        IDeviceModel deviceModel,
        SscType sscType,
        IHintTextCollection hintTextCollection,
        IHelpTipService helpTipService,
        INotificationService notificationService)
        : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
    {
    }

    protected override bool SetPointSelectionIsNeeded => CheckIfSetPointSelectionIsNeeded();

    public override bool ApplyTeachIsSupported => true;

    protected override void InitStateMachine()
    {
        // Every teach starts at TeachTp1; for example, TaughtTp1 leads to TeachTp2, TaughtTp2 to
        // ApplyTeachState, and Applied to Succeeded.
        StateMachine = new StateMachine<TeachStates, TeachEvents>(TeachTp1State);

        // In TeachTp1 only TaughtTp1 causes a transition; the ignored triggers are accepted and
        // leave the state unchanged.
        StateMachine.Configure(TeachTp1State)
            .Permit(TeachEvents.TaughtTp1, TeachTp2State)
            .Ignore(TeachEvents.TaughtTp2)
            .Ignore(TeachEvents.NotTaughtTp1)
            .Ignore(TeachEvents.NotTaughtTp2)
            .Ignore(TeachEvents.Canceled)
            .Ignore(TeachEvents.Failed)
            .Ignore(TeachEvents.Applied);

        // Losing the TP1 flag or a cancel sends the machine back to TeachTp1, and a repeated
        // TaughtTp1 is ignored.
        StateMachine.Configure(TeachTp2State)
            .Permit(TeachEvents.TaughtTp2, ApplyTeachState)
            .Permit(TeachEvents.NotTaughtTp1, TeachTp1State)
            .Permit(TeachEvents.Canceled, TeachTp1State)
            .Ignore(TeachEvents.TaughtTp1)
            .Ignore(TeachEvents.Failed);

        // NotTaughtTp2 steps back only to TeachTp2, so TP1 need not be taught again; NotTaughtTp1
        // or Canceled returns to the start.
        StateMachine.Configure(ApplyTeachState)
            .Permit(TeachEvents.Applied, SucceededState)
            .Permit(TeachEvents.Failed, FailedState)
            .Permit(TeachEvents.Canceled, TeachTp1State)
            .Permit(TeachEvents.NotTaughtTp1, TeachTp1State)
            .Permit(TeachEvents.NotTaughtTp2, TeachTp2State)
            .Ignore(TeachEvents.TaughtTp1)
            .Ignore(TeachEvents.TaughtTp2);

        // Succeeded is left only through Restarted or Canceled, and both lead to TeachTp1.
        StateMachine.Configure(SucceededState)
            .Permit(TeachEvents.Restarted, TeachTp1State)
            .Permit(TeachEvents.Canceled, TeachTp1State)
            .Ignore(TeachEvents.Failed)
            .Ignore(TeachEvents.TaughtTp2)
            .Ignore(TeachEvents.NotTaughtTp1)
            .Ignore(TeachEvents.NotTaughtTp2);

        // Only Restarted or Canceled leaves Failed.
        StateMachine.Configure(FailedState)
            .Permit(TeachEvents.Restarted, TeachTp1State)
            .Permit(TeachEvents.Canceled, TeachTp1State)
            .Ignore(TeachEvents.Failed)
            .Ignore(TeachEvents.NotTaughtTp1)
            .Ignore(TeachEvents.NotTaughtTp2)
            .Ignore(TeachEvents.Applied);
    }

    protected override void OnTeachStateParameterChanged()
    {
        // Derived handlers call this only after a non-busy teach state, so Idle means the teach
        // was canceled and Error means it failed.
        if (ActualTeachStateParameter.IdleStateIsActive())
        {
            StateMachine.Fire(TeachEvents.Canceled);
        }
        else if (ActualTeachStateParameter.ErrorStateIsActive())
        {
            StateMachine.Fire(TeachEvents.Failed);
        }

        base.OnTeachStateParameterChanged();
    }

    protected override void OnStateMachineChanged()
    {
        // The base notification runs first, then the enable and result flags are recomputed from
        // the new state.
        base.OnStateMachineChanged();
        // Apply is enabled only in ApplyTeachState; Cancel and button 2 are enabled in every state
        // except TeachTp1, Succeeded and Failed included; button 1 is enabled only in TeachTp1.
        ApplyTeachIsEnabled = StateMachine.State == ApplyTeachState;
        CancelTeachIsEnabled = StateMachine.State != TeachTp1State;

        TeachButton1IsEnabled = StateMachine.State == TeachTp1State;

        TeachButton2IsEnabled = StateMachine.State != TeachTp1State;

        TeachSucceeded = StateMachine.State == SucceededState;
        TeachFailed = StateMachine.State == FailedState;
    }

    /// <summary>
    /// Each SscType maps to its own SetPoint2 parameter, and a selection is needed when the device
    /// has that parameter; any SscType other than Ssc1 to Ssc4 throws ArgumentOutOfRangeException.
    /// </summary>
    private bool CheckIfSetPointSelectionIsNeeded()
    {
        switch (SscType)
        {
            case SscType.Ssc1:
                return
                    DeviceModel.HasParameter<ISsc1SetPoint2Parameter>();
            case SscType.Ssc2:
                return
                    DeviceModel.HasParameter<ISsc2SetPoint2Parameter>();
            case SscType.Ssc3:
                return
                    DeviceModel.HasParameter<ISsc3SetPoint2Parameter>();
            case SscType.Ssc4:
                return
                    DeviceModel.HasParameter<ISsc4SetPoint2Parameter>();
            default:
                throw new ArgumentOutOfRangeException(nameof(SscType));
        }
    }
}
