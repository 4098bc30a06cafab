/*
 * Builds a measurement group for a device: at most one live measurement value, plus text blocks
 * for whichever numeric parameters and peak amplitude signals the device model has. The
 * constructor only stores its options. IsGroupAssociatedWith decides whether the group applies to
 * a document. InitializeDeviceGroupComponents, the override of the base class hook, reads
 * DeviceModel and adds the components. When the device also has an MDC source parameter, most of
 * these components get a visibility condition tied to its states; this is set up by the
 * AddMdcDependentTextBlockFor overloads and AddVisibilityBasedOnMdcParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
{
    /// <summary>
    /// Document types that make the group apply by type alone. When this is null, no type can
    /// match, so only the device-model condition can make the group apply.
    /// </summary>
    private readonly IEnumerable<Type> _associatedDocTypes;
    private readonly DeviceModelDependentIsAssociatedCondition _deviceModelDependentIsAssociatedCondition;
    /// <summary>
    /// Maps raw values to replacement text for the measurement display. It is never null after
    /// construction, because a missing map is replaced with an empty one.
    /// </summary>
    private readonly Dictionary<double, string> _invalidValues;
    /// <summary>
    /// When set, this delegate supplies the measurement signal in place of the device's own
    /// IMeasurementValueSignal, even if the device has one.
    /// </summary>
    private readonly Func<IDeviceModel, INumericSignal> _overwritingMeasurementSignalDefinition;
    private readonly string _specificDisplayName;
    private readonly string _defaultDisplayName = GroupTitles.Measurement;

    public MeasurementGroupViewModel(
        IDeviceModelManager deviceModelManager,
        IEnumerable<Type> associatedDocTypes = null,
        DeviceModelDependentIsAssociatedCondition deviceModelDependentIsAssociatedCondition = null,
        Dictionary<double, string> invalidValues = null,
        string groupTitle = null,
        Func<IDeviceModel, INumericSignal> overwritingMeasurementSignalDefinition = null) : base(deviceModelManager)
    {
        _associatedDocTypes = associatedDocTypes;
        _deviceModelDependentIsAssociatedCondition = deviceModelDependentIsAssociatedCondition;
        _invalidValues = invalidValues ?? new Dictionary<double, string>();
        _specificDisplayName = groupTitle;
        _overwritingMeasurementSignalDefinition = overwritingMeasurementSignalDefinition;
    }

    /// <summary>
    /// Example: a null groupTitle gives GroupTitles.Measurement. An empty string is kept, because
    /// only null falls back to the default.
    /// </summary>
    public override string DisplayName => _specificDisplayName ?? _defaultDisplayName;
    public override int SortingIndex => 0;
    public override bool IsOnAlternativePane => true;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // When no doc types were given, the null-conditional Any yields null, and comparing it
        // with true turns that into false instead of throwing. Because && binds tighter than ||,
        // the device-model check only runs when no doc type matched and a condition was supplied.
        return _associatedDocTypes?.Any(associatedDocType => associatedDocType.IsInstanceOfType(doc)) == true ||
               _deviceModelDependentIsAssociatedCondition != null && this.IsAssociatedWithDeviceModel(
                   item,
                   doc,
                   DeviceModelManager,
                   _deviceModelDependentIsAssociatedCondition);
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // At most one measurement value component is added: the overriding signal wins, otherwise
        // the device's IMeasurementValueSignal is used, otherwise nothing is added. The overriding
        // delegate is invoked once here with the current DeviceModel.
        if (_overwritingMeasurementSignalDefinition != null)
        {
            AddComponent(new MeasurementValueViewModel(
                DeviceModel,
                _overwritingMeasurementSignalDefinition(DeviceModel),
                _invalidValues));
        }
        else if (DeviceModel.HasSignal<IMeasurementValueSignal>())
        {
            AddComponent(new MeasurementValueViewModel(
                DeviceModel,
                DeviceModel.GetSignal<IMeasurementValueSignal>(),
                _invalidValues));
        }

        // Dependent visibility.
        if (DeviceModel.HasParameter<IDistanceParameter>())
        {
            // With invert set to true, the listed states go through GetAssignedStateFlagsExcept.
            // The condition is therefore built from the other assigned states, not from Distance
            // and the two peak-and-distance states.
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IDistanceParameter>(),
                true,
                MdcSourceParameter.States.Distance,
                MdcSourceParameter.States.Peak0AmplitudeAndDistance,
                MdcSourceParameter.States.Peak1AmplitudeAndDistance);
        }

        if (DeviceModel.HasParameter<ILevelParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<ILevelParameter>(),
                true,
                MdcSourceParameter.States.Level);
        }

        if (DeviceModel.HasParameter<IFrequencyParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IFrequencyParameter>(),
                true,
                MdcSourceParameter.States.Frequency);
        }

        if (DeviceModel.HasParameter<IAttenuationValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IAttenuationValueParameter>(),
                true,
                MdcSourceParameter.States.AttenuationValue);
        }

        if (DeviceModel.HasParameter<IIntensityValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IIntensityValueParameter>(),
                true,
                MdcSourceParameter.States.IntensityValue);
        }

        if (DeviceModel.HasParameter<IPressureOffsetParameter>())
        {
            // Unlike most entries, this one passes false, so its condition uses exactly the
            // Pressure state and nothing else.
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IPressureOffsetParameter>(),
                false,
                MdcSourceParameter.States.Pressure);
        }

        if (DeviceModel.HasParameter<IProcessTemperatureOffsetParameter>())
        {
            // The offset is tied directly to ProcessTemperature, while the process temperature
            // parameter below is inverted against the same state. The two therefore get opposite
            // state selections.
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IProcessTemperatureOffsetParameter>(),
                false,
                MdcSourceParameter.States.ProcessTemperature);
        }

        if (DeviceModel.HasParameter<IProcessTemperatureParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IProcessTemperatureParameter>(),
                true,
                MdcSourceParameter.States.ProcessTemperature);
        }

        if (DeviceModel.HasParameter<IProcessValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IProcessValueParameter>(),
                true,
                MdcSourceParameter.States.ProcessValue);
        }

        if (DeviceModel.HasParameter<IMinMeasuredProcessValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IMinMeasuredProcessValueParameter>(),
                true,
                MdcSourceParameter.States.MinProcessValue);
        }

        if (DeviceModel.HasParameter<IMaxMeasuredProcessValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IMaxMeasuredProcessValueParameter>(),
                true,
                MdcSourceParameter.States.MaxProcessValue);
        }

        if (DeviceModel.HasParameter<IPeakPeakProcessValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<IPeakPeakProcessValueParameter>(),
                true,
                MdcSourceParameter.States.PeakPeakProcessValue);
        }

        if (DeviceModel.HasParameter<ISampleAndHoldProcessValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<ISampleAndHoldProcessValueParameter>(),
                true,
                MdcSourceParameter.States.SampleAndHoldProcessValue);
        }

        if (DeviceModel.HasParameter<ISampleAndHoldDeltaProcessValueParameter>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetParameter<ISampleAndHoldDeltaProcessValueParameter>(),
                true,
                MdcSourceParameter.States.SampleAndHoldDeltaProcessValue);
        }

        if (DeviceModel.HasSignal<IPeak0AmplitudeSignal>())
        {
            // Peak amplitude signals go through the signal overload and are tied directly to their
            // own peak state. These are among the states the distance parameter above is inverted
            // against.
            AddMdcDependentTextBlockFor(
                DeviceModel.GetSignal<IPeak0AmplitudeSignal>(),
                false,
                MdcSourceParameter.States.Peak0AmplitudeAndDistance);
        }

        if (DeviceModel.HasSignal<IPeak1AmplitudeSignal>())
        {
            AddMdcDependentTextBlockFor(
                DeviceModel.GetSignal<IPeak1AmplitudeSignal>(),
                false,
                MdcSourceParameter.States.Peak1AmplitudeAndDistance);
        }

        if (DeviceModel.HasParameter<IAmplitudeParameter>())
        {
            // The amplitude values get no MDC condition, so their visibility does not depend on
            // the MDC source.
            AddTextBlockFor(DeviceModel.GetParameter<IAmplitudeParameter>());
        }

        if (DeviceModel.HasParameter<IAmplitudeOffsetParameter>())
        {
            AddTextBlockFor(DeviceModel.GetParameter<IAmplitudeOffsetParameter>());
        }
    }

    /// <summary>
    /// Always adds an editable text block for the parameter. The visibility condition is attached
    /// only when the device has an MDC source parameter; otherwise the component stays without one.
    /// </summary>
    private void AddMdcDependentTextBlockFor(
        INumericParameter parameter,
        bool invertMdcVisibilityStates,
        params Enum[] mdcVisibilityStates)
    {
        var added = AddTextBlockFor(parameter);

        if (!DeviceModel.HasParameter<IMdcSourceParameter>())
        {
            return;
        }

        AddVisibilityBasedOnMdcParameter(added, invertMdcVisibilityStates, mdcVisibilityStates);
    }

    private void AddMdcDependentTextBlockFor(
        INumericSignal signal,
        bool invertMdcVisibilityStates,
        params Enum[] mdcVisibilityStates)
    {
        // Follows the same flow as the parameter overload, but wraps the signal in a signal text
        // block instead of an editable parameter block.
        var added = AddComponent(new DeviceGroupTextAndTextBlockSignalViewModel(signal, true));

        if (!DeviceModel.HasParameter<IMdcSourceParameter>())
        {
            return;
        }

        AddVisibilityBasedOnMdcParameter(added, invertMdcVisibilityStates, mdcVisibilityStates);
    }

    private void AddVisibilityBasedOnMdcParameter(
        DeviceGroupComponentBase componentBase, bool invertMdcVisibilityStates, params Enum[] mdcVisibilityStates)
    {
        var mdcParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
        // Example: for Level with invert set to true, the array becomes whatever
        // GetAssignedStateFlagsExcept returns for Level, and ToArray fixes that result before it
        // is handed to the condition. With invert set to false, the array is used unchanged.
        mdcVisibilityStates = invertMdcVisibilityStates
            ? mdcParameter.GetAssignedStateFlagsExcept(mdcVisibilityStates).ToArray()
            : mdcVisibilityStates;

        // The condition is given the MDC parameter itself together with the chosen states.
        componentBase.AddVisibilityCondition(new StateVisibilityCondition(mdcParameter, mdcVisibilityStates));
    }

    /// <summary>
    /// Returns what AddComponent returns for the new block, which the MDC overload uses to attach
    /// its visibility condition.
    /// </summary>
    private DeviceGroupTextAndTextBlockParameterNumericViewModel AddTextBlockFor(INumericParameter parameter) =>
        AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(parameter, isEditable: true));
}
