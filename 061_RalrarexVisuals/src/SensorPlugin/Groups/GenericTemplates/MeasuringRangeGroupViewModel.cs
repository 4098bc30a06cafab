/*
 * Builds the measuring-range group of a device view. On initialization it adds a range-limits
 * section with near and far limit text boxes and a button that fills them from the limiter bounds.
 * It then adds a zero-position section with an optional zero-position text box and teach button,
 * and finally attaches help IDs to the sections that were created. Each control appears only if
 * the device model reports the matching parameter, command or signal. The group shows for a
 * document whenever that document is an instance of any configured type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Range;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.HelpIdSets;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates;

public sealed class MeasuringRangeGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    private const string SetToMaxButtonText   = "Set to max. range";
    private const string ZeroTeachButtonText  = "Teach current position";
    /// <summary>
    /// Document types for which this group appears; matched with IsInstanceOfType, so subclasses of
    /// a listed type also match.
    /// </summary>
    private readonly    IEnumerable<Type>     _associatedDocTypes;
    /// <summary>
    /// Optional; when null no help tips are assigned at all, and each ID inside it is used only if
    /// it is non-empty.
    /// </summary>
    private readonly    MeasurementRangeHelpIdSet? _helpIdSet;
    private readonly    IHelpTipServiceAllocator  _helpTipServiceAllocator;
    private readonly    INotificationService      _notificationService;
    /// <summary>
    /// Kept so AssignHelpIds can reach the sections after they are built; stays null when the
    /// device lacks either range parameter.
    /// </summary>
    private DeviceGroupSectionViewModel? _rangeLimitSectionVm;
    private DeviceGroupSectionViewModel? _zeroPositionSectionVm;

    public MeasuringRangeGroupViewModel(IDeviceModelManager deviceModelManager, INotificationService notificationService, IEnumerable<Type> associatedDocTypes,
                                        IHelpTipServiceAllocator helpTipServiceAllocator, MeasurementRangeHelpIdSet? measurementRangeHelpIdSet = null, int sortingIndex = 1)
        : base(deviceModelManager)
    {
        _notificationService = notificationService;
        _associatedDocTypes = associatedDocTypes;
        _helpTipServiceAllocator = helpTipServiceAllocator;
        _helpIdSet = measurementRangeHelpIdSet;
        SortingIndex = sortingIndex;

        // The header tip is attached here at construction, while section tips wait until the
        // sections exist in InitializeDeviceGroupComponents.
        if (_helpIdSet is not null && !_helpIdSet.HeaderId.IsNullOrEmpty())
        {
            _helpTipServiceAllocator.Assign<MeasuringRangeGroupViewModel>(this, _helpIdSet.HeaderId);
        }
    }

    public override string DisplayName => GroupTitles.MeasuringRange;

    public override bool IsOnAlternativePane => false;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Only the document's runtime type is checked and the item argument plays no part; an
        // empty type list means the group never matches.
        return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddRangeLimitsSection();
        AddZeroPositionSection();

        // Must run after both Add methods, because it reads the section fields they assign.
        AssignHelpIds();
    }

    private void AddRangeLimitsSection()
    {
        // Both limits are required since the max button writes to both; with only one present the
        // whole section is skipped.
        if (!DeviceModel.HasParameter<INearRangeParameter>() ||
            !DeviceModel.HasParameter<IFarRangeParameter>())
        {
            return;
        }

        _rangeLimitSectionVm = AddSection(new DeviceGroupSectionViewModel("Range limits"));

        INearRangeParameter nearRangeParam = DeviceModel.GetParameter<INearRangeParameter>();
        IFarRangeParameter  farRangeParam  = DeviceModel.GetParameter<IFarRangeParameter>();

        var nearLimitVm = new DeviceGroupTextAndTextBoxViewModel(nearRangeParam);
        var farLimitVm  = new DeviceGroupTextAndTextBoxViewModel(farRangeParam);
        var btnSetToMax = new DeviceGroupButtonViewModel(SetToMaxButtonText, () => SetToMax(nearLimitVm, farLimitVm));

        _rangeLimitSectionVm.AddComponent(nearLimitVm);
        _rangeLimitSectionVm.AddComponent(farLimitVm);
        _rangeLimitSectionVm.AddComponent(btnSetToMax);
    }

    private void AddZeroPositionSection()
    {
        // Unlike the range section, this one is always added, even when none of the controls below
        // apply, so it can end up empty.
        _zeroPositionSectionVm = AddSection(new DeviceGroupSectionViewModel("Zero position"));

        if (DeviceModel.HasParameter<IDetectionModeParameter>())
        {
            IDetectionModeParameter modeParameter      = DeviceModel.GetParameter<IDetectionModeParameter>();
            // Shows the section only while the detection mode is in one of the states that support
            // teaching.
            var                     visibilityCondition = new StateVisibilityCondition(modeParameter, modeParameter.GetTeachSupportingStates());
            _zeroPositionSectionVm.VisibilityCondition = visibilityCondition;
        }

        if (DeviceModel.HasParameter<IZeroPositionFloatParameter>() ||
            DeviceModel.HasParameter<IZeroPositionParameter>())
        {
            // The float variant is preferred when the device has both zero-position parameters.
            DeviceGroupTextAndTextBoxViewModel parameterVm =
                DeviceModel.HasParameter<IZeroPositionFloatParameter>()
                    ? new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IZeroPositionFloatParameter>())
                    : new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IZeroPositionParameter>());
            _zeroPositionSectionVm.AddComponent(parameterVm);
        }


        // The distance signal is required as well, because the teach handler checks the current
        // measurement before sending the command.
        if (DeviceModel.HasCommand<ITeachZeroPositionCommand>() && DeviceModel.HasSignal<IDistanceValueSignal>())
        {
            var btnTeachZero = new DeviceGroupButtonViewModel(ZeroTeachButtonText, TryTeachZeroPosition);
            _zeroPositionSectionVm.AddComponent(btnTeachZero);
        }
    }

    private Task TryTeachZeroPosition()
    {
        ITeachZeroPositionCommand command  = DeviceModel.GetCommand<ITeachZeroPositionCommand>();
        IDistanceValueSignal      distance = DeviceModel.GetSignal<IDistanceValueSignal>();

        // The base signal is handled as either a float or an int scaled signal, and NaN is read
        // from whichever one it is.
        bool isNaN = distance.BaseSignal is ScaledSignal<float> scaledSignal
                         ? scaledSignal.IsNaN
                         : ((ScaledSignal<int>)distance.BaseSignal).IsNaN;
        // The command is sent only for a valid, non-NaN reading; otherwise the device receives
        // nothing and the user gets a warning.
        if (distance.IsValid && !isNaN)
        {
            command.SendCommand();
            // Success is reported as soon as SendCommand returns without throwing.
            _notificationService.NotifySuccess("Teach succeeded", "Zero position teach succeeded.");
        }
        else
        {
            _notificationService.NotifyWarning("Teach failed",
                                               "Zero position teach failed. The measurement value was not valid.");
        }

        // The work is synchronous; a completed task is returned to fit the button callback
        // signature.
        return Task.CompletedTask;
    }

    private Task SetToMax(DeviceGroupTextAndTextBoxViewModel nearLimitVm, DeviceGroupTextAndTextBoxViewModel farLimitVm)
    {
        // The parameters are fetched again from the device model rather than captured when the
        // section was built. For example, a near limiter Min of 50 and a far limiter Max of 1200
        // put "50" and "1200" in the boxes, and 0.5 would show as "0,5" under a comma-decimal
        // culture.
        INearRangeParameter nearRangeParam = DeviceModel.GetParameter<INearRangeParameter>();
        IFarRangeParameter  farRangeParam  = DeviceModel.GetParameter<IFarRangeParameter>();
        // Only the displayed text changes here; each value comes from its own parameter's
        // limiter.
        nearLimitVm.DisplayText = nearRangeParam.Limiter.Min.ToString(CultureInfo.CurrentCulture);
        farLimitVm.DisplayText  = farRangeParam.Limiter.Max.ToString(CultureInfo.CurrentCulture);

        return Task.CompletedTask;
    }

    private void AssignHelpIds()
    {
        // Without a help set there is nothing to assign; the header tip was already handled in the
        // constructor.
        if (_helpIdSet is null)
        {
            return;
        }

        // The range section is null when the device lacks a limit parameter, and empty IDs are
        // skipped.
        if (_rangeLimitSectionVm is not null && !_helpIdSet.RangeLimitId.IsNullOrEmpty())
        {
            _helpTipServiceAllocator.Assign(_rangeLimitSectionVm, _helpIdSet.RangeLimitId);
        }

        if (_zeroPositionSectionVm is not null && !_helpIdSet.ZeroPositionId.IsNullOrEmpty())
        {
            _helpTipServiceAllocator.Assign(_zeroPositionSectionVm, _helpIdSet.ZeroPositionId);
        }
    }
}
