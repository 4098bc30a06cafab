using JetBrains.Annotations;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
  /// <summary>
  /// Shows a labelled numeric parameter: its scaled value in the parameter's number format and
  /// its unit. A value more than 0.001 outside the parameter's limits shows as "---".
  /// </summary>
  [UsedImplicitly]
  public class DeviceGroupTextAndTextBlockParameterNumericViewModel
    : DeviceGroupTextAndTextBlockParameterViewModelBase<INumericParameter>, IComponentWithUnit
  {
    private readonly bool _autoApplyUnit;
    private Unit _unit;

    /// <param name="parameter">The parameter shown.</param>
    /// <param name="boldValueText">Shows the value in bold.</param>
    /// <param name="title">The label; the parameter's title when null.</param>
    /// <param name="autoApplyUnit">Follows the parameter's unit; false when the unit is set from outside (<see cref="Utils.UnitProvider"/>).</param>
    /// <param name="isEditable">Marks the value as one the user may change elsewhere on the page.</param>
    public DeviceGroupTextAndTextBlockParameterNumericViewModel(INumericParameter parameter,
                                                                bool boldValueText = false,
                                                                string title = null,
                                                                bool autoApplyUnit = true,
                                                                bool isEditable = false)
      : base(parameter, boldValueText, title)
    {
      _autoApplyUnit = autoApplyUnit;
      IsEditable = isEditable;
      _unit = parameter.Unit;

      TypedParameter.FactorChanged += Parameter_FactorChanged;
      TypedParameter.NumberFormatChanged += Parameter_NumberFormatChanged;
      TypedParameter.UnitChanged += Parameter_UnitChanged;

      UpdateDisplayedValues();
    }

    public bool IsEditable { get; }

    public Unit Unit
    {
      get => _unit;
      set => Set(ref _unit, value);
    }

    public override void UpdateDisplayedValues()
    {
      var min = TypedParameter.Limiter.Min;
      var max = TypedParameter.Limiter.Max;
      var value = TypedParameter.ScaledValue;

      ParameterValueText = value.IsLowerThan(min, 0.001) || value.IsGreaterThan(max, 0.001)
                             ? "---"
                             : value.ToNumberString(TypedParameter.NumberFormat);
    }

    public override void Dispose()
    {
      TypedParameter.FactorChanged -= Parameter_FactorChanged;
      TypedParameter.NumberFormatChanged -= Parameter_NumberFormatChanged;
      TypedParameter.UnitChanged -= Parameter_UnitChanged;

      base.Dispose();
    }

    private void Parameter_FactorChanged(object sender, FactorChangedEventArgs e) => UpdateDisplayedValues();

    private void Parameter_NumberFormatChanged(object sender, NumberFormatChangedEventArgs e) => UpdateDisplayedValues();

    private void Parameter_UnitChanged(object sender, UnitChangedEventArgs e)
    {
      if (_autoApplyUnit)
        Unit = e.Unit;
    }
  }
}
