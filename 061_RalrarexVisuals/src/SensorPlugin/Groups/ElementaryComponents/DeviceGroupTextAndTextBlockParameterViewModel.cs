/*
 * Shows a device parameter as a description label with its current value as text, or shows a
 * notification text alone. Parameter-based constructors pass a label, unit and number format into
 * InitializeVariables. That method stores the parameter, subscribes to factor and unit changes of
 * numeric parameters and fills ParameterValueText through UpdateDisplayedValues. The value text is
 * either a formatted scaled value ("---" outside the limits), a value item's name or a state
 * title.
 */
using System.Linq;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
  public class DeviceGroupTextAndTextBlockParameterViewModel : DeviceGroupComponentBase, IComponentWithUnit
  {
    private readonly bool _convertValueFromValueItems;
    private bool _boldValueText;
    private string _descriptionToolTip;
    private string _format;
    private IDeviceParameter _parameter;
    private string _parameterValueText;
    private Unit _unit;

    public DeviceGroupTextAndTextBlockParameterViewModel(INumericParameter parameter,
                                                         bool boldValueText = false)
      : base(parameter)
    {
      InitializeVariables(parameter.Title, parameter.Unit, EnumUtils.GetDescription(parameter.NumberFormat), boldValueText, parameter);
    }

    /// <summary>
    /// The form an older group calls: the text block shows the value alone (no range, as the
    /// component never shows one) and with no converter of its own.
    /// </summary>
    public DeviceGroupTextAndTextBlockParameterViewModel(INumericParameter parameter, bool withRangeInformation,
                                                         bool useConverterInTextBlock = false)
      : this(parameter)
    {
    }

    /// <summary>
    /// Same as the first form, but the caller's label replaces the parameter title.
    /// </summary>
    public DeviceGroupTextAndTextBlockParameterViewModel(string descriptionText,
                                                         INumericParameter parameter,
                                                         bool boldValueText = false)
      : base(parameter)
    {
      InitializeVariables(descriptionText, parameter.Unit, EnumUtils.GetDescription(parameter.NumberFormat), boldValueText, parameter);
    }

    public DeviceGroupTextAndTextBlockParameterViewModel(ILongParameter parameter,
                                                         bool boldValueText,
                                                         bool convertValueFromValueItems)
      : base(parameter)
    {
      // This is set before InitializeVariables because that method already calls
      // UpdateDisplayedValues, which reads this flag.
      _convertValueFromValueItems = convertValueFromValueItems;

      InitializeVariables(parameter.Title, parameter.Unit, EnumUtils.GetDescription(parameter.NumberFormat), boldValueText, parameter);
    }

    public DeviceGroupTextAndTextBlockParameterViewModel(IStateParameter parameter,
                                                         bool boldValueText = false)
      : base(parameter)
    {
      InitializeVariables(parameter.Title, Unit.None, string.Empty, boldValueText, parameter);
    }

    /// <summary>
    /// Notification form: no parameter is stored and InitializeVariables is not run. The value text
    /// therefore stays null, and event subscription and unsubscription are skipped.
    /// </summary>
    public DeviceGroupTextAndTextBlockParameterViewModel(string notificationText)
      : base(null)
    {
      NotificationText = notificationText;
    }

    public string NotificationText { get; }

    /// <summary>
    /// This and IsVisible exclude each other. With a notification text, only ShowNotificationText
    /// can be true; without one, only IsVisible can. Both follow the base visibility.
    /// </summary>
    public bool ShowNotificationText => base.IsVisible && NotificationText != null;

    public override bool IsVisible
    {
      get => base.IsVisible && NotificationText == null;
      set
      {
        // ShowNotificationText depends on base.IsVisible, so its change is raised here too.
        base.IsVisible = value;
        NotifyOfPropertyChange(nameof(ShowNotificationText));
      }
    }

    public string ParameterValueText
    {
      get => _parameterValueText;
      private set => Set(ref _parameterValueText, value, nameof(ParameterValueText));
    }

    public string DescriptionToolTip
    {
      get => _descriptionToolTip;
      set => Set(ref _descriptionToolTip, value, nameof(DescriptionToolTip));
    }

    public Unit Unit
    {
      get => _unit;
      set => Set(ref _unit, value, nameof(Unit));
    }

    public bool BoldValueText
    {
      get => _boldValueText;
      set => Set(ref _boldValueText, value, nameof(BoldValueText));
    }

    public override void UpdateDisplayedValues()
    {
      // Any INumericParameter that is neither float nor long reaches the default branch and
      // throws, even during construction. A null parameter, as in the notification form, is left
      // alone.
      switch (_parameter)
      {
        case IFloatParameter _:
          ParameterValueText = GetValueTextFromNumericParameter();
          break;

        case ILongParameter longParameter:
          // With value items enabled, the text is the name of the matching item, with no range
          // check and no number format.
          ParameterValueText = _convertValueFromValueItems ? ConvertValueFromValueItems(longParameter) : GetValueTextFromNumericParameter();
          break;

        case IStateParameter stateParameter:
          ParameterValueText = stateParameter.ActualStateTitle;
          break;

        default:
          if (_parameter != null)
            throw new System.InvalidCastException(nameof(_parameter));

          break;
      }
    }

    public override void Dispose()
    {
      // Detaching first removes the parameter's references to this view model held through its
      // event handlers.
      UnsubscribeFromFactorAndRangeChangedEvents();
      base.Dispose();
    }

    private string GetValueTextFromNumericParameter()
    {
      if (!(_parameter is INumericParameter numericParameter))
        throw new System.InvalidCastException(nameof(_parameter));

      var min = numericParameter.Limiter.Min;
      var max = numericParameter.Limiter.Max;
      var realValue = numericParameter.ScaledValue;

      // Example with Min 0 and Max 100: a scaled value of 150 shows "---", and 42 is formatted
      // with _format, the description of the parameter's NumberFormat. The limits are read again
      // on every call.
      return realValue.IsLowerThan(min, 0.001f) || realValue.IsGreaterThan(max, 0.001f)
               ? "---"
               : realValue.ToNumberString(_format);
    }

    private void InitializeVariables(string descriptionText,
                                     Unit unit,
                                     string format,
                                     bool boldValueText,
                                     IDeviceParameter parameter)
    {
      DescriptionText = descriptionText + ":";
      DescriptionToolTip = parameter.TitleToolTip;
      BoldValueText = boldValueText;
      Unit = unit;
      _format = format;
      // _parameter is stored before the subscription and the first update because both read it.
      // parameter must be non-null, since TitleToolTip is read above.
      _parameter = parameter;

      SubscribeToFactorAndRangeChangedEvents();

      UpdateDisplayedValues();
    }

    private void SubscribeToFactorAndRangeChangedEvents()
    {
      // Only numeric parameters have factor and unit events; other kinds are skipped here and in
      // the unsubscribe.
      if (!(_parameter is INumericParameter parameter))
        return;

      parameter.FactorChanged += Parameter_FactorChanged;
      parameter.UnitChanged += Parameter_UnitChanged;
    }

    private void UnsubscribeFromFactorAndRangeChangedEvents()
    {
      if (!(_parameter is INumericParameter parameter))
        return;

      parameter.FactorChanged -= Parameter_FactorChanged;
      parameter.UnitChanged -= Parameter_UnitChanged;
    }

    private void Parameter_UnitChanged(object sender, UnitChangedEventArgs e)
    {
      // A unit change updates only the unit label; the value text waits for the next update.
      Unit = e.Unit;
    }

    private void Parameter_FactorChanged(object sender, FactorChangedEventArgs e)
    {
      UpdateDisplayedValues();
    }

    private static string ConvertValueFromValueItems(ILongParameter longParameter)
    {
      var valueItems = longParameter.ValueItems;
      // With no value items, the result is an empty string rather than the raw number.
      if (valueItems == null || !valueItems.Any())
        return string.Empty;

      var longValue = longParameter.Value;
      // Each item's value is converted with TryConvertToInt64 and compared with the parameter
      // value, and the first match wins. Example: items "Off" and "On" whose values convert to 0
      // and 1, with a Value of 1, give "On". A Value of 5 gives an empty string.
      var matchingItem =
        (from valueItem in valueItems
         let longValueItem = valueItem.Value.TryConvertToInt64()
         where longValueItem == longValue
         select valueItem).FirstOrDefault();

      return matchingItem != null ? matchingItem.Name : string.Empty;
    }
  }
}
