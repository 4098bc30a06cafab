/*
 * Shows a string parameter's value as text and keeps it current. The constructor subscribes to the
 * parameter's ValueChanged event and then fills the text once. Each later change re-reads the
 * value through GetParameterValue into ParameterValueText. Dispose removes the handler before the
 * base class disposes. Subclasses can override GetParameterValue to change the text shown.
 */
using JetBrains.Annotations;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
  [UsedImplicitly]
  public class DeviceGroupTextAndTextBlockParameterStringViewModel
    : DeviceGroupTextAndTextBlockParameterViewModelBase<IStringParameter>
  {
    public DeviceGroupTextAndTextBlockParameterStringViewModel(IStringParameter parameter,
                                                               bool boldValueText = false,
                                                               string descriptionText = null)
      : base(parameter, boldValueText, descriptionText)
    {
      SubscribeValueChangedEvents();

      UpdateDisplayedValues();
    }

    /// <summary>
    /// Sealed, so subclasses can change the shown text only by overriding GetParameterValue.
    /// </summary>
    public sealed override void UpdateDisplayedValues()
    {
      ParameterValueText = GetParameterValue();
    }

    public override void Dispose()
    {
      UnsubscribeFromFactorAndRangeChangedEvents();

      base.Dispose();
    }

    protected virtual string GetParameterValue()
    {
      return TypedParameter.Value;
    }

    private void SubscribeValueChangedEvents()
    {
      Parameter.ValueChanged += Parameter_ValueChanged;
    }

    /// <summary>
    /// The event arguments are ignored, and the current value is read again from the typed
    /// parameter.
    /// </summary>
    private void Parameter_ValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
    {
      UpdateDisplayedValues();
    }

    private void UnsubscribeFromFactorAndRangeChangedEvents()
    {
      Parameter.ValueChanged -= Parameter_ValueChanged;
    }
  }
}
