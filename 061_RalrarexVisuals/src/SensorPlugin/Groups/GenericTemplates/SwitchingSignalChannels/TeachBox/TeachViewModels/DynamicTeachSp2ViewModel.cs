/*
 * Handles a dynamic teach of setpoint SP2, firing state machine events from changes of the teach
 * state and SP2 teach flag parameters and giving the base class the device's dynamic SP2 start and
 * stop commands. Unlike the SP1 variants, it watches only the SP2 succeeded state and the SP2
 * flag.
 */
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint2;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels
{
  public class DynamicTeachSp2ViewModel : DynamicTeachViewModelBase
  {
    public DynamicTeachSp2ViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection, IHelpTipService helpTipService, INotificationService notificationService) : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
    {
    }

    #region Properties

    public override string DisplayName => "Dynamic SP2";

    #endregion

    #region Methods

    protected override void OnTeachStateParameterChanged()
    {
      // Only the SP2 succeeded state fires an event: SucceededConfigureApply when apply is
      // supported, Succeeded otherwise. The base handler is called afterwards in every case.
      if (ActualTeachStateParameter.Sp2SucceededStateIsActive())
        StateMachine.Fire(ApplyTeachIsSupported ? TeachEvents.SucceededConfigureApply : TeachEvents.Succeeded);
      base.OnTeachStateParameterChanged();
    }

    protected override void OnTeachFlagSp2ParameterChanged()
    {
      // A false flag ends the method without firing Stopped or calling the base handler.
      if (!TeachFlagSp2Parameter.Value)
        return;
      StateMachine.Fire(TeachEvents.Stopped);
      base.OnTeachFlagSp2ParameterChanged();
    }

    protected override IDeviceCommand GetStartTeachCommand()
    {
      // If the device model lacks the dynamic SP2 start or stop command, InvalidOperationException
      // is raised instead of a command being returned.
      if (DeviceModel.HasCommand<IDynamicTeachSp2StartCommand>())
        return DeviceModel.GetCommand<IDynamicTeachSp2StartCommand>();
      throw new InvalidOperationException("DeviceModel does not support the required start teach command.");
    }

    protected override IDeviceCommand GetStopTeachCommand()
    {
      if (DeviceModel.HasCommand<IDynamicTeachSp2StopCommand>())
        return DeviceModel.GetCommand<IDynamicTeachSp2StopCommand>();
      throw new InvalidOperationException("DeviceModel does not support the required stop teach command.");
    }

    #endregion

  }
}
