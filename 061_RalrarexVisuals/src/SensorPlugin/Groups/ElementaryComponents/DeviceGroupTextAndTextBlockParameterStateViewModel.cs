using System.Linq;
using JetBrains.Annotations;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
  /// <summary>
  /// Shows a labelled parameter with device states as text: the title of its active state, or, in
  /// <see cref="DisplayMode.ValueItems"/>, the name of the value item that matches its value.
  /// </summary>
  [UsedImplicitly]
  public class DeviceGroupTextAndTextBlockParameterStateViewModel
    : DeviceGroupTextAndTextBlockParameterViewModelBase<IParameterWithDeviceStates>
  {
    private readonly DisplayMode _mode;

    public DeviceGroupTextAndTextBlockParameterStateViewModel(IParameterWithDeviceStates parameter,
                                                              bool boldValueText = false,
                                                              DisplayMode mode = DisplayMode.DeviceStates,
                                                              string descriptionText = null)
      : base(parameter, boldValueText, descriptionText)
    {
      _mode = mode;

      UpdateDisplayedValues();
    }

    public override void UpdateDisplayedValues()
    {
      ParameterValueText = _mode switch
                           {
                             DisplayMode.ValueItems => GetValueItemName(),
                             DisplayMode.CodeOnly => GetCode(),
                             DisplayMode.ValueAndCode => $"{TypedParameter.ActualStateTitle} ({GetCode()})",
                             _ => TypedParameter.ActualStateTitle
                           };
    }

    /// <summary>
    /// The value the device holds, the code of its state; empty for a parameter that is no long
    /// parameter.
    /// </summary>
    private string GetCode()
    {
      return TypedParameter is ILongParameter longParameter
               ? longParameter.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)
               : string.Empty;
    }

    /// <summary>
    /// The name of the first value item whose value equals the parameter's value; empty when none
    /// matches or the parameter has no value items.
    /// </summary>
    private string GetValueItemName()
    {
      if (TypedParameter is not ILongParameter longParameter || longParameter.ValueItems == null)
        return string.Empty;

      var matchingItem = longParameter.ValueItems
                                      .FirstOrDefault(valueItem => valueItem.Value.TryConvertToInt64() == longParameter.Value);

      return matchingItem?.Name ?? string.Empty;
    }
  }
}
