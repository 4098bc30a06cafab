/*
 * View model for an axis caption. It joins the label and unit into display text. For time axes it
 * also holds a maximum range in seconds. The range can come from code (MaxRangeByCode) or from the
 * user (MaxRangeByUser), and the user value wins when set. MaxRangeText shows that value through
 * TimeFormatter, and text written back is parsed into MaxRangeByUser. ConfigureAsTimeLabel sets
 * the limits first; until then MaxRangeLimits is null and every value passes validation.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using System;
using System.Collections.Generic;

namespace Ralrarex.Visuals.ChartArea.Components
{
  public partial interface IAxisLabelViewModel
  {
    bool HasContent { get; }
    string LabelWithUnit { get; }
    bool HasMaxRangeInput { get; set; }

    string RangeLimitText { get; set; }
  }

  public class AxisLabelViewModel
    : ItemBindableBase,
      IAxisLabelViewModel
  {
    private bool _hasMaxRangeInput;
    private string _label;
    private double _maxRangeByCode;
    private double? _maxRangeByUser;
    private string _rangeLimitText;
    private Unit _unit;
    /// <summary>
    /// Lower and upper limit in seconds; null until ConfigureAsTimeLabel runs.
    /// </summary>
    public Tuple<int, int> MaxRangeLimits;

    public AxisLabelViewModel(string name, Unit unit)
    {
      _label = name;
      _unit = unit;
    }

    public bool HasContent => !string.IsNullOrEmpty(LabelWithUnit);

    /// <summary>
    /// The unit's description is appended in brackets unless the unit is Unit.None. An empty label
    /// with Unit.None makes HasContent false.
    /// </summary>
    public string LabelWithUnit => Label + (Unit == Unit.None ? string.Empty : " [" + 
                                                                               EnumUtils.GetDescription(Unit) + "]");

    public bool HasMaxRangeInput
    {
      get => _hasMaxRangeInput;
      set => Set(ref _hasMaxRangeInput, value);
    }

    public string Label
    {
      get => _label;
      set
      {
        // Assigns without an equality check, so every set raises the two derived notifications.
        _label = value;
        NotifyOfPropertyChange(nameof(LabelWithUnit));
        NotifyOfPropertyChange(nameof(HasContent));
      }
    }

    public Unit Unit
    {
      get => _unit;
      set
      {
        // Set returns false for an unchanged unit, and then no derived notifications are raised.
        if (!Set(ref _unit, value))
        {
          return;
        }

        NotifyOfPropertyChange(nameof(LabelWithUnit));
        NotifyOfPropertyChange(nameof(HasContent));
      }
    }

    public double MaxRangeByCode
    {
      get => _maxRangeByCode;
      set
      {
        // Changes within a thousandth are ignored. Values outside the limits are dropped silently
        // and the old value is kept; for example, 4000 is rejected against limits 5 to 3599.
        if (DoubleEx.EqualsToOneThousandth(_maxRangeByCode, value) || !IsValidatedForUpperRange(value))
        {
          return;
        }

        _maxRangeByCode = value;
        NotifyOfPropertyChange(nameof(MaxRangeText));
      }
    }

    public double? MaxRangeByUser
    {
      get => _maxRangeByUser;
      set
      {
        // Null clears the user override and bypasses both checks, so MaxRangeText falls back to
        // the code value.
        if (value != null)
        {
          if (!IsValidatedForUpperRange(value.Value))
          {
            return;
          }

          var oldValue = _maxRangeByUser;
          // The near-equality test runs only when both old and new values are non-null.
          if (oldValue != null)
          {
            var value1 = oldValue.GetValueOrDefault();
            if (DoubleEx.EqualsToOneThousandth(value1, value.Value))
            {
              return;
            }
          }
        }

        Set(ref _maxRangeByUser, value);
        NotifyOfPropertyChange(nameof(MaxRangeText));
      }
    }

    public string MaxRangeText
    {
      get => TimeFormatter.SecondsToString(_maxRangeByUser ?? _maxRangeByCode);
      set => SetUpperRangeText(value);
    }

    public string RangeLimitText
    {
      get => _rangeLimitText;
      set => Set(ref _rangeLimitText, value);
    }

    public void ConfigureAsTimeLabel(int initialMaxRange)
    {
      HasMaxRangeInput = true;
      // The range must be set before MaxRangeByCode below, which validates against it.
      MaxRangeLimits = new Tuple<int, int>(5, 3599);
      RangeLimitText = "max. " + TimeFormatter.SecondsToString(MaxRangeLimits.Item2);
      MaxRangeByCode = initialMaxRange;
    }

    private bool IsValidatedForUpperRange(double value)
    {
      // When MaxRangeLimits is null both lifted comparisons are false, so any value is accepted.
      return !(value < MaxRangeLimits?.Item1) &&
             !(value > MaxRangeLimits?.Item2);
    }

    private void SetUpperRangeText(string value)
    {
      // The current text and the new text are parsed with the same limits and the same
      // MaxRangeByCode argument. They are then truncated to whole seconds, so an edit that
      // resolves to the same second count leaves MaxRangeByUser untouched.
      var oldSeconds = (int)TimeFormatter.StringToSeconds(MaxRangeText, MaxRangeLimits?.Item1, MaxRangeLimits?.Item2, MaxRangeByCode);
      var newSeconds = (int)TimeFormatter.StringToSeconds(value, MaxRangeLimits?.Item1, MaxRangeLimits?.Item2, MaxRangeByCode);

      if (oldSeconds == newSeconds)
      {
        return;
      }

      MaxRangeByUser = newSeconds;
    }
  }
}
