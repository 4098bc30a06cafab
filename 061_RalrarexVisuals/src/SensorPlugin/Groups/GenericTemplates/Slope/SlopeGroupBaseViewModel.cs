/*
 * Builds the slope parameter group for one axis of a sensor, lateral or longitudinal, chosen once
 * in the constructor. Each setting (operating parameter, preset, offset, differential offset) is
 * added twice in both its 16-bit and 32-bit variants. One copy sits inside a titled section that
 * is visible only in combined 16-and-32-bit mode. The other copies stand alone, each visible only
 * in its own single-width mode. UpdateCurrentItem records the device's bit-mode parameter before
 * calling the base, and the visibility conditions built from that parameter decide which copy is
 * shown. Preset values go through explicit-write wrappers and reach the device only when a "Set
 * slope" button is pressed, and the wrappers are disposed on teardown.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

public abstract class SlopeGroupBaseViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    /// <summary>
    /// When true, a resolution combo box is added at the top of the group, but only if the device
    /// model has that parameter.
    /// </summary>
    private readonly bool _addResolutionParameter;
    /// <summary>
    /// True selects the lateral parameter types and false selects the longitudinal ones.
    /// </summary>
    private readonly bool _initForLateralSlope;

    /// <summary>
    /// Taken from the current sensor's device model. It is null when that model does not implement
    /// the interface, and it keeps its old value when the new item is null or is not a sensor.
    /// </summary>
    private IDeviceSupport16Or32BitParameter _deviceSupport16Or32BitParameter;
    private ExplicitWriteNumericParameterWrapper _explicitSlope16PresetParameter;
    private ExplicitWriteNumericParameterWrapper _explicitSlope32PresetParameter;

    protected SlopeGroupBaseViewModel(IDeviceModelManager deviceModelManager, bool initForLateralSlope, bool addResolutionParameter)
        : base(deviceModelManager)
    {
        _initForLateralSlope = initForLateralSlope;
        _addResolutionParameter = addResolutionParameter;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        if (item != null)
        {
            var sensor = item.ItemModel as ISensor;
            if (sensor != null)
            {
                // The `as` cast gives null instead of throwing for device models without 16/32-bit
                // support.
                _deviceSupport16Or32BitParameter = DeviceModelManager.GetDeviceModelFor(sensor) as IDeviceSupport16Or32BitParameter;
            }
        }

        base.UpdateCurrentItem(item);
    }

    protected override void DisposeDeviceGroupContainersAndComponents()
    {
        // InitializeDeviceGroupComponents creates both wrappers again, so here they are disposed
        // and cleared before the base tears down the components that use them.
        _explicitSlope16PresetParameter?.Dispose();
        _explicitSlope16PresetParameter = null;

        _explicitSlope32PresetParameter?.Dispose();
        _explicitSlope32PresetParameter = null;

        base.DisposeDeviceGroupContainersAndComponents();
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // The casts give both branches of each conditional a shared interface type. For preset,
        // offset and differential offset only the first branch is cast, and the second branch
        // converts to that type implicitly.
        var operatingParameter16 = _initForLateralSlope
            ? (ISlopeOperatingParameterParameter)DeviceModel.GetParameter<SlopeLateral16OperatingParameterParameter>()
            : (ISlopeOperatingParameterParameter)DeviceModel.GetParameter<SlopeLongitudinal16OperatingParameterParameter>();
        var operatingParameter32 = _initForLateralSlope
            ? (ISlopeOperatingParameterParameter)DeviceModel.GetParameter<SlopeLateral32OperatingParameterParameter>()
            : (ISlopeOperatingParameterParameter)DeviceModel.GetParameter<SlopeLongitudinal32OperatingParameterParameter>();

        var slopePreset16Parameter = _initForLateralSlope
            ? (ISlopePresetParameter)DeviceModel.GetParameter<SlopeLateral16PresetParameter>()
            : DeviceModel.GetParameter<SlopeLongitudinal16PresetParameter>();
        _explicitSlope16PresetParameter = new ExplicitWriteNumericParameterWrapper(slopePreset16Parameter, true);

        var slopePreset32Parameter = _initForLateralSlope
            ? (ISlopePresetParameter)DeviceModel.GetParameter<SlopeLateral32PresetParameter>()
            : DeviceModel.GetParameter<SlopeLongitudinal32PresetParameter>();
        _explicitSlope32PresetParameter = new ExplicitWriteNumericParameterWrapper(slopePreset32Parameter, true);

        var slopeOffset16Parameter = _initForLateralSlope
            ? (ISlopeOffsetParameter)DeviceModel.GetParameter<SlopeLateral16OffsetParameter>()
            : DeviceModel.GetParameter<SlopeLongitudinal16OffsetParameter>();
        var slopeOffset32Parameter = _initForLateralSlope
            ? (ISlopeOffsetParameter)DeviceModel.GetParameter<SlopeLateral32OffsetParameter>()
            : DeviceModel.GetParameter<SlopeLongitudinal32OffsetParameter>();

        var slopeDiffOffset16Parameter = _initForLateralSlope
            ? (ISlopeDiffOffsetParameter)DeviceModel.GetParameter<DifferentialSlopeLateral16OffsetParameter>()
            : DeviceModel.GetParameter<DifferentialSlopeLongitudinal16OffsetParameter>();
        var slopeDiffOffset32Parameter = _initForLateralSlope
            ? (ISlopeDiffOffsetParameter)DeviceModel.GetParameter<DifferentialSlopeLateral32OffsetParameter>()
            : DeviceModel.GetParameter<DifferentialSlopeLongitudinal32OffsetParameter>();

        // Three conditions over the same bit-mode parameter choose between the section copies
        // (Bit16And32) and the standalone 16-bit or 32-bit copies.
        var visibilityCondition16Bit = new ParametrizationMode16Or32BitVisibilityCondition(_deviceSupport16Or32BitParameter, Parameter16Or32BitSelection.Bit16);
        var visibilityCondition32Bit = new ParametrizationMode16Or32BitVisibilityCondition(_deviceSupport16Or32BitParameter, Parameter16Or32BitSelection.Bit32);
        var visibilityCondition16And32Bit = new ParametrizationMode16Or32BitVisibilityCondition(_deviceSupport16Or32BitParameter, Parameter16Or32BitSelection.Bit16And32);

        if (_addResolutionParameter && DeviceModel.HasParameter<ResolutionParameter>())
        {
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ResolutionParameter>()));
        }

        // Section copies, shown together when the device works in combined 16-and-32-bit mode.
        var sectionInversionAndScaling = AddSection(new DeviceGroupSectionViewModel("Inversion & scaling"));
        sectionInversionAndScaling.AddComponent(new DeviceGroupTextAndComboBoxViewModel(operatingParameter16));
        sectionInversionAndScaling.AddComponent(new DeviceGroupTextAndComboBoxViewModel(operatingParameter32));
        sectionInversionAndScaling.VisibilityCondition = visibilityCondition16And32Bit;

        // Standalone copies of the same parameters, shown one at a time in single-width mode.
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(operatingParameter16)).AddVisibilityCondition(visibilityCondition16Bit);
        AddComponent(new DeviceGroupTextAndComboBoxViewModel(operatingParameter32)).AddVisibilityCondition(visibilityCondition32Bit);

        // The section copies and the standalone copies are separate view models, but all of them
        // are bound to the same wrapper instance that the Set slope buttons write.
        var textAndTextBoxPresetParameter16ViewModel = new DeviceGroupTextAndTextBoxViewModel("Preset (16 bit)", _explicitSlope16PresetParameter);
        var textAndTextBoxPresetParameter32ViewModel = new DeviceGroupTextAndTextBoxViewModel("Preset (32 bit)", _explicitSlope32PresetParameter);
        // WriteCurrentValue runs on a thread-pool task, so the button's command returns a task at
        // once instead of blocking while the device write goes on.
        var buttonSetAngle16ViewModel = new DeviceGroupButtonViewModel("Set slope (16 bit)", () => Task.Run(() => _explicitSlope16PresetParameter.WriteCurrentValue()));
        var buttonSetAngle32ViewModel = new DeviceGroupButtonViewModel("Set slope (32 bit)", () => Task.Run(() => _explicitSlope32PresetParameter.WriteCurrentValue()));

        var sectionPreset = AddSection(new DeviceGroupSectionViewModel("Preset"));
        sectionPreset.VisibilityCondition = visibilityCondition16And32Bit;
        sectionPreset.AddComponent(textAndTextBoxPresetParameter16ViewModel);
        sectionPreset.AddComponent(buttonSetAngle16ViewModel);
        sectionPreset.AddComponent(textAndTextBoxPresetParameter32ViewModel);
        sectionPreset.AddComponent(buttonSetAngle32ViewModel);

        AddComponent(new DeviceGroupTextAndTextBoxViewModel("Preset (16 bit)", _explicitSlope16PresetParameter)).AddVisibilityCondition(visibilityCondition16Bit);
        AddComponent(new DeviceGroupButtonViewModel("Set slope (16 bit)", () => Task.Run(() => _explicitSlope16PresetParameter.WriteCurrentValue()))).AddVisibilityCondition(visibilityCondition16Bit);

        AddComponent(new DeviceGroupTextAndTextBoxViewModel("Preset (32 bit)", _explicitSlope32PresetParameter)).AddVisibilityCondition(visibilityCondition32Bit);
        AddComponent(new DeviceGroupButtonViewModel("Set slope (32 bit)", () => Task.Run(() => _explicitSlope32PresetParameter.WriteCurrentValue()))).AddVisibilityCondition(visibilityCondition32Bit);

        // Offsets are shown as text blocks for display only, while the differential offsets below
        // use editable text boxes.
        var sectionOffset = AddSection(new DeviceGroupSectionViewModel("Offset"));
        sectionOffset.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(slopeOffset16Parameter, false));
        sectionOffset.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(slopeOffset32Parameter, false));
        sectionOffset.VisibilityCondition = visibilityCondition16And32Bit;

        // As with the other settings, the 16-bit row is tied to visibilityCondition16Bit and the
        // 32-bit row to visibilityCondition32Bit.
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(slopeOffset16Parameter, false)).AddVisibilityCondition(visibilityCondition16Bit);
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(slopeOffset32Parameter, false)).AddVisibilityCondition(visibilityCondition32Bit);

        var sectionDifferentialOffset = AddSection(new DeviceGroupSectionViewModel("Differential offset"));
        sectionDifferentialOffset.AddComponent(new DeviceGroupTextAndTextBoxViewModel(slopeDiffOffset16Parameter));
        sectionDifferentialOffset.AddComponent(new DeviceGroupTextAndTextBoxViewModel(slopeDiffOffset32Parameter));
        sectionDifferentialOffset.VisibilityCondition = visibilityCondition16And32Bit;

        AddComponent(new DeviceGroupTextAndTextBoxViewModel(slopeDiffOffset16Parameter)).AddVisibilityCondition(visibilityCondition16Bit);
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(slopeDiffOffset32Parameter)).AddVisibilityCondition(visibilityCondition32Bit);
    }
}
