/*
 * Base for view models that pair a label with a read-only value text for one device parameter. The
 * constructor builds the label, copies the tooltip and bold flag, and warns when the parameter is
 * not read cyclically. Subclasses must implement UpdateDisplayedValues and write
 * ParameterValueText through its protected setter.
 */
using JetBrains.Annotations;

using Ralrarex.Common.Logging;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
  public abstract class DeviceGroupTextAndTextBlockParameterViewModelBase<TParameter> : DeviceGroupComponentBase where TParameter : IDeviceParameter
  {
    [NotNull]
    private static readonly ILogger Logger = Logger<DeviceGroupTextAndTextBlockParameterViewModelBase<TParameter>>.Create();

    private bool _boldValueText;

    private string _descriptionToolTip;

    private string _parameterValueText;

    public abstract override void UpdateDisplayedValues();

    protected DeviceGroupTextAndTextBlockParameterViewModelBase([NotNull] TParameter parameter, bool boldValueText, [CanBeNull] string descriptionText = null)
      : base(parameter)
    {
      TypedParameter = parameter;
      // With no descriptionText and a parameter titled "Gain", the label becomes "Gain:". A given
      // descriptionText replaces the title, and the colon is still appended.
      DescriptionText = (descriptionText ?? parameter.Title) + ":";
      DescriptionToolTip = parameter.TitleToolTip;
      BoldValueText = boldValueText;

      // A zero cycle time only logs this warning, and construction still completes.
      if (parameter.CyclicUpdateTimeMs == 0)
      {
        Logger.Warning("Parameter [" + parameter.Title + "] is assigned to a TextBlockViewModel but not read cyclically.");
      }
    }

    /// <summary>
    /// Holds the constructor argument with its concrete type, so subclasses can read members such
    /// as Value without casting.
    /// </summary>
    public TParameter TypedParameter { get; }

    public string ParameterValueText
    {
      get => _parameterValueText;
      protected set => Set(ref _parameterValueText, value);
    }

    public string DescriptionToolTip
    {
      get => _descriptionToolTip;
      set => Set(ref _descriptionToolTip, value);
    }

    public bool BoldValueText
    {
      get => _boldValueText;
      set => Set(ref _boldValueText, value);
    }
  }
}
