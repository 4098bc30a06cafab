/*
 * Runs the two-step static teach for set point 2. Its two buttons use the device's SP2 TP1 and TP2
 * commands and flags. Flag changes fire Taught or NotTaught events into the base state machine. A
 * teach state reporting SP2 or combined SP1/SP2 success fires Applied. While the teach state is
 * busy, a shared flag suppresses the flag-driven events.
 */
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachButtonWithState.StateHandler;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels;

public class TwoPointTeachSp2ViewModel : TwoPointTeachViewModelBase
{
    /// <summary>
    /// Set by a busy teach state and cleared by the next non-busy one; while set, both SP2 flag
    /// handlers return without firing events or calling their base handlers.
    /// </summary>
    private bool _handlingBusyState;
    public TwoPointTeachSp2ViewModel(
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
    /// Unlike the base rule, which picks the SetPoint2 parameter by SscType, this checks only the
    /// SSC2 set-point-2 parameter, whatever channel is given.
    /// </summary>
    protected override bool SetPointSelectionIsNeeded => DeviceModel
        .HasParameter<ISsc2SetPoint2Parameter>();

    public override string DisplayName => "Static SP2 2-Point";

    protected override void InitTeachButtons()
    {
        // Button 1 combines the SP2 TP1 flag with the shared teach state and drives the SP2 TP1
        // command; button 2 does the same for TP2.
        var teachButton1StateHandler = new TeachStateAndFlagStateHandler(
            DeviceModel.GetParameter<ITeachFlagSp2Tp1Parameter>(),
            ActualTeachStateParameter);

        TeachButton1Vm = new TeachButtonWithStateHandlerViewModel(
            DeviceModel.GetCommand<ITeachSp2Tp1Command>(),
            teachButton1StateHandler);

        var teachButton2StateHandler = new TeachStateAndFlagStateHandler(
            DeviceModel.GetParameter<ITeachFlagSp2Tp2Parameter>(),
            ActualTeachStateParameter);

        TeachButton2Vm = new TeachButtonWithStateHandlerViewModel(
            DeviceModel.GetCommand<ITeachSp2Tp2Command>(),
            teachButton2StateHandler);
    }

    protected override void OnTeachFlagSp2Tp1ParameterChanged()
    {
        if (_handlingBusyState)
        {
            return;
        }

        // True fires TaughtTp1 (TeachTp1 to TeachTp2); false fires NotTaughtTp1, which returns
        // TeachTp2 or ApplyTeachState to TeachTp1.
        StateMachine.Fire(TeachFlagSp2Tp1Parameter.Value ? TeachEvents.TaughtTp1 : TeachEvents.NotTaughtTp1);
        base.OnTeachFlagSp2Tp1ParameterChanged();
    }

    protected override void OnTeachFlagSp2Tp2ParameterChanged()
    {
        if (_handlingBusyState)
        {
            return;
        }

        StateMachine.Fire(TeachFlagSp2Tp2Parameter.Value ? TeachEvents.TaughtTp2 : TeachEvents.NotTaughtTp2);
        base.OnTeachFlagSp2Tp2ParameterChanged();
    }

    protected override void OnTeachStateParameterChanged()
    {
        // The early return also skips the base Idle/Error handling while the device is busy.
        if (ActualTeachStateParameter.BusyStateIsActive())
        {
            _handlingBusyState = true;
            return;
        }

        if (_handlingBusyState)
        {
            _handlingBusyState = false;
        }

        // Only SP2 success or combined SP1/SP2 success counts as applied here; the general success
        // state is not checked.
        if (ActualTeachStateParameter.Sp2SucceededStateIsActive()
            || ActualTeachStateParameter.Sp1Sp2SucceededStateIsActive())
        {
            StateMachine.FireAsync(TeachEvents.Applied);
        }

        // The base handler then maps Idle to Canceled and Error to Failed.
        base.OnTeachStateParameterChanged();
    }
}
