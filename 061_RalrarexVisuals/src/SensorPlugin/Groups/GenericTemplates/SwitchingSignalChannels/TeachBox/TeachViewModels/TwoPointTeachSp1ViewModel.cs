/*
 * Runs the two-step static teach for set point 1. It wires two teach buttons to the device's SP1
 * teach commands and flags. It then turns device parameter changes into events for the state
 * machine built in TwoPointTeachViewModelBase: each flag change fires a Taught or NotTaught event
 * for its point, and a teach state reporting SP1 success fires Applied. While the device reports a
 * busy teach state, a shared flag mutes both flag handlers until a non-busy state arrives.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

public class TwoPointTeachSp1ViewModel : TwoPointTeachViewModelBase
{
    /// <summary>
    /// Set when the teach state turns busy and cleared by the next non-busy teach state; while set,
    /// both flag handlers return at once, without firing events or calling their base handlers.
    /// </summary>
    private bool _handlingBusyState;
    public TwoPointTeachSp1ViewModel(
        IDeviceModel deviceModel,
        SscType sscType,
        IHintTextCollection hintTextCollection,
        IHelpTipService helpTipService,
        INotificationService notificationService)
        : base(
            deviceModel,
            sscType,
            hintTextCollection,
            helpTipService,
            notificationService)
    {
    }

    /// <summary>
    /// A device without SP2 two-point teach functions has only this teach, so the SP1 qualifier is
    /// left out of the name.
    /// </summary>
    public override string DisplayName => !DeviceModel.HasTwoPointTeachSp2Functions()
        ? "Static 2-Point"
        : "Static SP1 2-Point";

    protected override void InitTeachButtons()
    {
        // Each button pairs its own teach-point flag with the shared teach state parameter: button
        // 1 uses the SP1 TP1 flag and the TP1 command, and button 2 uses the TP2 flag and the TP2
        // command.
        var teachButton1StateHandler = new TeachStateAndFlagStateHandler(
            DeviceModel.GetParameter<ITeachFlagSp1Tp1Parameter>(),
            ActualTeachStateParameter);

        TeachButton1Vm = new TeachButtonWithStateHandlerViewModel(
            DeviceModel.GetCommand<ITeachSp1Tp1Command>(),
            teachButton1StateHandler);

        var teachButton2StateHandler = new TeachStateAndFlagStateHandler(
            DeviceModel.GetParameter<ITeachFlagSp1Tp2Parameter>(),
            ActualTeachStateParameter);

        TeachButton2Vm = new TeachButtonWithStateHandlerViewModel(
            DeviceModel.GetCommand<ITeachSp1Tp2Command>(),
            teachButton2StateHandler);
    }

    protected override void OnTeachFlagSp1Tp1ParameterChanged()
    {
        if (_handlingBusyState)
        {
            return;
        }

        // A true flag fires TaughtTp1, which moves TeachTp1 to TeachTp2; a false flag fires
        // NotTaughtTp1, which sends TeachTp2 or ApplyTeachState back to TeachTp1.
        StateMachine.Fire(TeachFlagSp1Tp1Parameter.Value ? TeachEvents.TaughtTp1 : TeachEvents.NotTaughtTp1);
        base.OnTeachFlagSp1Tp1ParameterChanged();
    }

    protected override void OnTeachFlagSp1Tp2ParameterChanged()
    {
        if (_handlingBusyState)
        {
            return;
        }

        StateMachine.Fire(TeachFlagSp1Tp2Parameter.Value ? TeachEvents.TaughtTp2 : TeachEvents.NotTaughtTp2);
        base.OnTeachFlagSp1Tp2ParameterChanged();
    }

    protected override void OnTeachStateParameterChanged()
    {
        // Returning here also skips the base handler, so a busy state never maps to Canceled or
        // Failed.
        if (ActualTeachStateParameter.BusyStateIsActive())
        {
            _handlingBusyState = true;
            return;
        }

        if (_handlingBusyState)
        {
            _handlingBusyState = false;
        }

        // Applied moves ApplyTeachState to Succeeded; TeachTp1 and Failed ignore it.
        if (ActualTeachStateParameter.Sp1SucceededStateIsActive())
        {
            StateMachine.FireAsync(TeachEvents.Applied);
        }
        else if (ActualTeachStateParameter is TeachStateParameter ts &&
                 (ts.SuccessStateIsActive() || ts.Sp1Sp2SucceededStateIsActive()))
        {
            // The general success and combined SP1/SP2 success states are checked only when the
            // parameter is the concrete TeachStateParameter type.
            StateMachine.FireAsync(TeachEvents.Applied);
        }

        // The base handler runs after the Applied check, so Idle maps to Canceled and Error maps
        // to Failed only once the busy check has passed.
        base.OnTeachStateParameterChanged();
    }
}
