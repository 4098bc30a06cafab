/*
 * Runs a dynamic teach of both setpoints, SP1 and SP2, by turning changes of the device's teach
 * parameters into state machine events and giving the shared base class the device's dynamic
 * SP1/SP2 start and stop commands. When a change handler fires an event, it does so before calling
 * the base handler.
 */
using System;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels
{
  public class DynamicTeachSp1Sp2ViewModel : DynamicTeachViewModelBase
  {
    public DynamicTeachSp1Sp2ViewModel(IDeviceModel deviceModel, SscType sscType, IHintTextCollection hintTextCollection, IHelpTipService helpTipService, INotificationService notificationService) : base(deviceModel, sscType, hintTextCollection, helpTipService, notificationService)
    {
    }

    #region Properties

    public override string DisplayName => "Dynamic";

    #endregion

    #region Methods

    protected override void OnTeachStateParameterChanged()
    {
      // A success of both setpoints and a success of SP1 alone lead to the same event. If the
      // device supports applying the teach, SucceededConfigureApply is fired, otherwise Succeeded.
      // If neither state is active nothing is fired, and the base handler runs either way.
      if (ActualTeachStateParameter.Sp1Sp2SucceededStateIsActive())
        StateMachine.Fire(ApplyTeachIsSupported ? TeachEvents.SucceededConfigureApply : TeachEvents.Succeeded);
      else if (ActualTeachStateParameter.Sp1SucceededStateIsActive())
        StateMachine.Fire(ApplyTeachIsSupported ? TeachEvents.SucceededConfigureApply : TeachEvents.Succeeded);
      base.OnTeachStateParameterChanged();
    }

    protected override void OnTeachFlagSp1ParameterChanged()
    {
      // A false flag returns at once, so neither Stopped nor the base handler runs. Only a flag
      // that is true fires Stopped and then reaches the base.
      if (!TeachFlagSp1Parameter.Value)
        return;
      StateMachine.Fire(TeachEvents.Stopped);
      base.OnTeachFlagSp1ParameterChanged();
    }

    protected override void OnTeachFlagSp1Tp2ParameterChanged()
    {
      // The SP1/TP2 flag follows the same rule: a false value returns without reaching the base
      // handler.
      if (!TeachFlagSp1Tp2Parameter.Value)
        return;
      StateMachine.Fire(TeachEvents.Stopped);
      base.OnTeachFlagSp1Tp2ParameterChanged();
    }

    protected override IDeviceCommand GetStartTeachCommand()
    {
      // Start and stop commands are looked up on the device model by interface. A device that
      // lacks the dynamic SP1/SP2 command makes these methods throw InvalidOperationException
      // instead of returning null.
      if (DeviceModel.HasCommand<IDynamicTeachSp1Sp2StartCommand>())
        return DeviceModel.GetCommand<IDynamicTeachSp1Sp2StartCommand>();
      throw new InvalidOperationException("DeviceModel does not support the required start teach command.");
    }

    protected override IDeviceCommand GetStopTeachCommand()
    {
      if (DeviceModel.HasCommand<IDynamicTeachSp1Sp2StopCommand>())
        return DeviceModel.GetCommand<IDynamicTeachSp1Sp2StopCommand>();
      throw new InvalidOperationException("DeviceModel does not support the required stop teach command.");
    }

    #endregion

  }
}
