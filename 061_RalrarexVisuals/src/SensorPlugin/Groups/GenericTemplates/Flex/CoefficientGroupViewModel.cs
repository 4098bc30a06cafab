/*
 * Builds a "Details" group on the alternative pane for device models that expose coefficient
 * parameters A, B and C. The group is offered only for docs matching one of the configured types.
 * Initialization first ties the group's visibility to the sensor type class parameter's Rtd and Tc
 * states, when that parameter exists. It then adds three sections: the raw coefficients, gain and
 * offset, and offset alone. Each section carries its own value condition on A and B.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Flex;

public class CoefficientGroupViewModel : DeviceGroupBaseViewModel<Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModel>
{
    /// <summary>
    /// Doc types this group applies to; an empty sequence makes IsGroupAssociatedWith return false
    /// for every doc.
    /// </summary>
    private readonly IEnumerable<Type> _associatedDocTypes;
    private DeviceGroupTextAndTextBlockParameterNumericViewModel _offsetVm;
    /// <summary>
    /// Kept so the handler can be detached when initialization runs again and in Dispose.
    /// </summary>
    private StateVisibilityCondition _stateVisibility;

    public CoefficientGroupViewModel(Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModelManager deviceModelManager, IEnumerable<Type> associatedDocTypes) : base(deviceModelManager)
    {
        _associatedDocTypes = associatedDocTypes;
    }

    public override string DisplayName
    {
        get { return "Details"; }
    }

    public override int SortingIndex
    {
        get { return 1; }
    }

    public override bool IsOnAlternativePane
    {
        get { return true; }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
    {
        // IsInstanceOfType also accepts subclasses and implementers of each type; the item
        // argument plays no part in the decision.
        return _associatedDocTypes.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc));
    }

    public override void Dispose()
    {
        // Stays null when the device has no SensorTypeClassParameter, so there is nothing to
        // detach.
        if (_stateVisibility != null)
        {
            _stateVisibility.VisibilityChanged -= StateVisibility_VisibilityChanged;
        }

        base.Dispose();
    }

    /// <summary>
    /// Initializes the device group components for the sensor plugin.
    /// </summary>
    protected override void InitializeDeviceGroupComponents()
    {
        if (DeviceModel.HasParameter<SensorTypeClassParameter>())
        {
            // Detaching the previous condition before replacing it means a repeated initialization
            // leaves only one handler attached, on the current condition.
            if(_stateVisibility != null)
            {
                _stateVisibility.VisibilityChanged -= StateVisibility_VisibilityChanged;
            }

            _stateVisibility = new StateVisibilityCondition(DeviceModel.GetParameter<SensorTypeClassParameter>(), new Enum[] { SensorTypeClassParameter.States.Rtd, SensorTypeClassParameter.States.Tc });
            _stateVisibility.VisibilityChanged += StateVisibility_VisibilityChanged;
        }

        // All three coefficients are required; without them no sections are added, though the
        // state visibility subscription above stays in place.
        if (!DeviceModel.HasParameter<ICoefficientAParameter>() ||
            !DeviceModel.HasParameter<ICoefficientBParameter>() ||
            !DeviceModel.HasParameter<ICoefficientCParameter>())
        {
            return;
        }

        // The sections are created in this order: "Coefficients", then "Gain & offset", then
        // "Offset".
        AddCoefficientVms();
        AddGainVms();
        AddOffsetVms();
    }

    private void StateVisibility_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
    {
        // IsVisible is updated only when the condition raises VisibilityChanged, not when it is
        // created.
        IsVisible = _stateVisibility.IsFulfilled;
    }

    private void AddCoefficientVms()
    {
        var coeAParameter = DeviceModel.GetParameter<ICoefficientAParameter>();
        var coeBParameter = DeviceModel.GetParameter<ICoefficientBParameter>();
        var coeCParameter = DeviceModel.GetParameter<ICoefficientCParameter>();

        // Shows A, B and C together, each with its default title.
        var coeBCSection = AddSection(new DeviceGroupSectionViewModel("Coefficients"));
        coeBCSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(coeAParameter));
        coeBCSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(coeBParameter));
        coeBCSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(coeCParameter));

        // Tests A against 0 with the flag true; the other two sections test A against 0 with the
        // flag false.
        var coeAZeroCondition = new ValueVisibilityCondition(coeAParameter, 0, true);
        coeBCSection.VisibilityCondition = coeAZeroCondition;
    }

    private void AddGainVms()
    {
        var coeAParameter = DeviceModel.GetParameter<ICoefficientAParameter>();
        var coeBParameter = DeviceModel.GetParameter<ICoefficientBParameter>();
        var coeCParameter = DeviceModel.GetParameter<ICoefficientCParameter>();

        // Shows B under the title "Gain" and C under "Offset".
        var offsetSection = AddSection(new DeviceGroupSectionViewModel("Gain & offset"));
        offsetSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(coeBParameter,
                title: "Gain"));
        offsetSection.AddComponent(
            new DeviceGroupTextAndTextBlockParameterNumericViewModel(coeCParameter,
                title: "Offset"));

        var coeAZeroCondition = new ValueVisibilityCondition(coeAParameter, 0, false);
        var coeBOneCondition = new ValueVisibilityCondition(coeBParameter, 1, true);
        // And requires both the A test and the B test (B against 1, flag true) to hold.
        var coeCNonZeroCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            coeAZeroCondition, coeBOneCondition);

        offsetSection.VisibilityCondition = coeCNonZeroCondition;
    }

    private void AddOffsetVms()
    {
        var coeAParameter = DeviceModel.GetParameter<ICoefficientAParameter>();
        var coeBParameter = DeviceModel.GetParameter<ICoefficientBParameter>();
        var coeCParameter = DeviceModel.GetParameter<ICoefficientCParameter>();

        var offsetSection = AddSection(new DeviceGroupSectionViewModel("Offset"));
        // Only C is shown here, titled "Offset", and the view model is also kept in a field.
        _offsetVm = new DeviceGroupTextAndTextBlockParameterNumericViewModel(coeCParameter,
                title: "Offset");
        offsetSection.AddComponent(_offsetVm);

        var coeAZeroCondition = new ValueVisibilityCondition(coeAParameter, 0, false);
        // Unlike the gain section, B is tested against 1 with the flag false, so the two sections
        // differ only in this flag.
        var coeBNotOneCondition = new ValueVisibilityCondition(coeBParameter, 1, false);
        var coeCNonZeroCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            coeAZeroCondition, coeBNotOneCondition);

        offsetSection.VisibilityCondition = coeCNonZeroCondition;
    }
}
