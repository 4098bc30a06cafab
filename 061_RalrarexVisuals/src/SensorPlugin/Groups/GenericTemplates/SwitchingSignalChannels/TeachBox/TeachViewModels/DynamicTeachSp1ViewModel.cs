/*
 * Runs a dynamic teach of setpoint SP1 alone, mapping changes of the teach state and SP1 teach
 * flag parameters to state machine events and giving the base class the device's dynamic SP1 start
 * and stop commands. Succeeded and Stopped events are fired before the base handler is called.
 */
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels
{
  public class DynamicTeachSp1ViewModel : DynamicTeachViewModelBase
  {
    public DynamicTeachSp1ViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection, IHelpTipService helpTipService, INotificationService notificationService) : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
    {
    }

    #region Properties

    public override string DisplayName => "Dynamic SP1";

    #endregion

    #region Methods

    protected override void OnTeachStateParameterChanged()
    {
      // Success is recognised either from the SP1 succeeded state or, when the state parameter is
      // a TeachStateParameter, from its general success state. Any other parameter type fails the
      // pattern match, so only the SP1 check counts. Both routes pick SucceededConfigureApply when
      // apply is supported, else Succeeded.
      if (ActualTeachStateParameter.Sp1SucceededStateIsActive())
        StateMachine.Fire(ApplyTeachIsSupported ? TeachEvents.SucceededConfigureApply : TeachEvents.Succeeded);
      else if (ActualTeachStateParameter is TeachStateParameter teachStateParameter && teachStateParameter.SuccessStateIsActive())
        StateMachine.Fire(ApplyTeachIsSupported ? TeachEvents.SucceededConfigureApply : TeachEvents.Succeeded);
      base.OnTeachStateParameterChanged();
    }

    protected override void OnTeachFlagSp1ParameterChanged()
    {
      // When the flag is false the method returns early, skipping both Stopped and the base
      // handler.
      if (!TeachFlagSp1Parameter.Value)
        return;
      StateMachine.Fire(TeachEvents.Stopped);
      base.OnTeachFlagSp1ParameterChanged();
    }

    protected override IDeviceCommand GetStartTeachCommand()
    {
      // Throws InvalidOperationException when the device model has no dynamic SP1 start command.
      // The stop command lookup below follows the same rule.
      if (DeviceModel.HasCommand<IDynamicTeachSp1StartCommand>())
        return DeviceModel.GetCommand<IDynamicTeachSp1StartCommand>();
      throw new InvalidOperationException("DeviceModel does not support the required start teach command.");
    }

    protected override IDeviceCommand GetStopTeachCommand()
    {
      if (DeviceModel.HasCommand<IDynamicTeachSp1StopCommand>())
        return DeviceModel.GetCommand<IDynamicTeachSp1StopCommand>();
      throw new InvalidOperationException("DeviceModel does not support the required stop teach command.");
    }

    #endregion

  }
}
