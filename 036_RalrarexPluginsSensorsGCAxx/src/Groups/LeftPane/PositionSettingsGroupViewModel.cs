/*
 * Builds the position-settings group shown alongside the monitoring and parametrization documents.
 * It lists the position direction, the position and speed resolutions, and a preset value with a
 * button that writes it. When the direction is in the double or quadruple resolution state, fixed
 * read-only resolution fields are shown. Otherwise the device's own editable resolution parameters
 * are shown, through a shared visibility condition and its inverse. The preset wrapper created
 * here is disposed when the group's components are torn down.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.GCAxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.GCAxx.Groups.LeftPane
{
  public class PositionSettingsGroupViewModel : DeviceGroupBaseViewModel<GCAxxDeviceModelBase>
  {
    private ExplicitWriteNumericParameterWrapper _explicitPresetParameter;

    public PositionSettingsGroupViewModel(IDeviceModelManager deviceModelManager)
      : base(deviceModelManager)
    {
    }

    public override string DisplayName
    {
      get
      {
        return GroupTitles.PositionSettings;
      }
    }

    public override int SortingIndex
    {
      get
      {
        return 2;
      }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
      return doc is MonitoringDocViewModel || doc is ParametrizationDocViewModel;
    }

    protected override void DisposeDeviceGroupContainersAndComponents()
    {
      // The wrapper is owned by this group, so it is disposed and cleared before the base tears
      // down the rest. The null-conditional covers teardown that happens before initialization.
      _explicitPresetParameter?.Dispose();
      _explicitPresetParameter = null;
      base.DisposeDeviceGroupContainersAndComponents();
    }

    protected override void InitializeDeviceGroupComponents()
    {
      IPositionDirectionParameter positionDirectionParameter = DeviceModel.GetParameter<IPositionDirectionParameter>();
      AddComponent(new DeviceGroupTextAndComboBoxViewModel(positionDirectionParameter));

      // True while the direction parameter is in either listed state. Both fixed fields use this
      // condition and both editable fields use its inverse, so exactly one field of each pair is
      // visible.
      StateVisibilityCondition positionResolutionVisibilityCondition = new StateVisibilityCondition(positionDirectionParameter,
        new Enum[] { PositionDirectionParameter.States.DirectionQuadrupleResolution,
                     PositionDirectionParameter.States.DirectionDoubleResolution });

      var positionResFixedParameter = new ConstantNumericParameter("Position resolution (fixed)", GCAxxDeviceModelBase.FixedPositionResolutionValue)
      {
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.OneDecimal
      };
      var positionResFixedComponent = AddComponent(new DeviceGroupTextAndTextBoxViewModel(positionResFixedParameter));
      // The field shows a constant, so editing is blocked.
      positionResFixedComponent.IsReadOnly = true;
      positionResFixedComponent.AddVisibilityCondition(positionResolutionVisibilityCondition);
      InvertedVisibilityCondition invertedPositionResolutionVisibilityCondition = new InvertedVisibilityCondition(positionResolutionVisibilityCondition);
      AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IPositionResolutionParameter>())
        ).AddVisibilityCondition(invertedPositionResolutionVisibilityCondition);

      var speedResFixedParameter = new ConstantNumericParameter("Speed resolution (fixed)", GCAxxDeviceModelBase.FixedSpeedResolutionValue)
      {
        Unit = Unit.Millimeter,
        NumberFormat = NumberFormat.OneDecimal
      };
      var speedResFixedComponent = AddComponent(new DeviceGroupTextAndTextBoxViewModel(speedResFixedParameter));
      speedResFixedComponent.IsReadOnly = true;
      speedResFixedComponent.AddVisibilityCondition(positionResolutionVisibilityCondition);
      AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISpeedResolutionParameter>())
        ).AddVisibilityCondition(invertedPositionResolutionVisibilityCondition);

      // The same wrapper instance backs the text box and the button, so the button acts on the
      // value entered in that text box.
      _explicitPresetParameter = new ExplicitWriteNumericParameterWrapper(DeviceModel.GetParameter<PresetParameter>(), true);
      AddComponent(new DeviceGroupTextAndTextBoxViewModel(_explicitPresetParameter));

      AddComponent(new DeviceGroupButtonViewModel(
        "Set position",
        () => Task.Run(() => _explicitPresetParameter.WriteCurrentValue()),
        null
      ));
    }
  }
}
