/*
 * Builds the measurement group for a device model, shown on the alternative pane. It first hands
 * the device model to the state descriptions that read from parameters, then adds the main
 * measurement value view model, then adds one text row for each parameter the device has attached.
 * Most rows get a visibility condition tied to the states of the MDC source parameter. The six
 * process-value rows are kept in fields so that, when a unit code parameter is attached, their
 * unit is set at start and again each time that parameter's value changes.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
    using Ralrarex.Common.SensorPlugin.TitleTemplates;
    using Ralrarex.Common.Utils;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

    /// <summary>
    /// Group view model whose component list depends on which parameters the device model has
    /// attached, so two devices can get different sets of rows.
    /// </summary>
    public class MdcMeasurementGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        /// <summary>
        /// Document types this group belongs to, compared by exact runtime type in
        /// IsGroupAssociatedWith.
        /// </summary>
        private readonly IEnumerable<Type> _associatedDocTypes;

        /// <summary>
        /// Descriptions shared with the measurement value view model; the ones that read from
        /// parameters get the device model in AssignDeviceModelOnMdcStateDescriptions.
        /// </summary>
        private readonly MdcStateDescriptions _mdcStateDescriptions;

        /// <summary>
        /// The six process-value row fields stay null unless their parameter is attached, which is
        /// why UpdateUnitOnMdcValueVms checks each one.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _maxProcessValueVm;

        private DeviceGroupTextAndTextBlockParameterViewModel _minProcessValueVm;

        private DeviceGroupTextAndTextBlockParameterViewModel _peakPeakProcessValueVm;

        private DeviceGroupTextAndTextBlockParameterViewModel _processedProcessValueVm;

        /// <summary>
        /// Set only when a unit code parameter is attached; read again by the value-changed handler
        /// to get the current unit.
        /// </summary>
        private IMdcUnitCodeParameter _mdcUnitParameter;

        private DeviceGroupTextAndTextBlockParameterViewModel _sampleAndHoldDeltaProcessValueVm;

        private DeviceGroupTextAndTextBlockParameterViewModel _sampleAndHoldProcessValueVm;

        public MdcMeasurementGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IEnumerable<Type> associatedDocTypes,
            MdcStateDescriptions mdcStateDescriptions)
            : base(deviceModelManager)
        {
            _associatedDocTypes = associatedDocTypes;
            _mdcStateDescriptions = mdcStateDescriptions;
        }

        public override string DisplayName => GroupTitles.Measurement;

        public override int SortingIndex => 0;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Gives false rather than throwing when no device model is assigned yet.
        /// </summary>
        public bool MdcUnitParameterIsAssigned => DeviceModel?.IsParameterAttached<IMdcUnitCodeParameter>() ?? false;

        /// <summary>
        /// The item is ignored and only the document's exact type counts, so a subclass of a listed
        /// type does not match, and an empty list never matches.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return _associatedDocTypes.Any(docType => doc.GetType() == docType);
        }

        /// <summary>
        /// Components are added in this order, so the main measurement value always comes first and
        /// the unit hookup comes after all rows exist.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            // Runs before the measurement value view model is built, so the descriptions handed to
            // it already carry the device model.
            AssignDeviceModelOnMdcStateDescriptions();

            AddComponent(new MdcMeasurementValueViewModel(DeviceModel, _mdcStateDescriptions));

            // Fetched once and shared by every visibility condition below.
            MdcSourceParameter mdcSource = DeviceModel.GetParameter<MdcSourceParameter>();
            if (DeviceModel.IsParameterAttached<IDistanceParameter>())
            {
                // The condition gets every state flag assigned on the source except Distance. For
                // example, if the source has Distance, Level and Pressure assigned, the set is
                // Level and Pressure. The same pattern repeats for each source-dependent row, each
                // leaving out its own state.
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance));

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IDistanceParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<ILevelParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Level));

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<ILevelParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IFrequencyParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Frequency));

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IFrequencyParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }
            
            if (DeviceModel.IsParameterAttached<IAttenuationValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.AttenuationValue));

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IAttenuationValueParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IIntensityValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.IntensityValue));

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IIntensityValueParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IPressureOffsetParameter>())
            {
                // Unlike most rows, the pressure offset condition is built from the single
                // Pressure state rather than from all states but one.
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    MdcSourceParameter.States.Pressure);

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IPressureOffsetParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IProcessTemperatureOffsetParameter>())
            {
                // Like pressure offset, the process temperature offset row is tied to the single
                // ProcessTemperature state. The process temperature row below is tied to every
                // assigned state except it.
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    MdcSourceParameter.States.ProcessTemperature);

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IProcessTemperatureOffsetParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IProcessTemperatureParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.ProcessTemperature));

                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IProcessTemperatureParameter>())).AddVisibilityCondition(mdcSourceVisibilityCondition);
            }
            
            if (DeviceModel.IsParameterAttached<IProcessValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.ProcessValue));

                // Kept in a field, unlike the earlier rows, so its unit can be reassigned when the
                // unit code parameter changes.
                _processedProcessValueVm = AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IProcessValueParameter>()));

                _processedProcessValueVm.AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IMinProcessValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.MinProcessValue));

                _minProcessValueVm = AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IMinProcessValueParameter>()));

                _minProcessValueVm.AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IMaxProcessValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.MaxProcessValue));

                _maxProcessValueVm = AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IMaxProcessValueParameter>()));

                _maxProcessValueVm.AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<IPeakPeakProcessValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.PeakPeakProcessValue));

                _peakPeakProcessValueVm = AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IPeakPeakProcessValueParameter>()));

                _peakPeakProcessValueVm.AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<ISampleAndHoldProcessValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.SampleAndHoldProcessValue));

                _sampleAndHoldProcessValueVm = AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<ISampleAndHoldProcessValueParameter>()));

                _sampleAndHoldProcessValueVm.AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            if (DeviceModel.IsParameterAttached<ISampleAndHoldDeltaProcessValueParameter>())
            {
                var mdcSourceVisibilityCondition = new StateVisibilityCondition(
                    mdcSource,
                    mdcSource.GetAssignedStateFlagsExcept(MdcSourceParameter.States.SampleAndHoldDeltaProcessValue));

                _sampleAndHoldDeltaProcessValueVm = AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<ISampleAndHoldDeltaProcessValueParameter>()));

                _sampleAndHoldDeltaProcessValueVm.AddVisibilityCondition(mdcSourceVisibilityCondition);
            }

            // The amplitude rows get no visibility condition, so they do not depend on the MDC
            // source state.
            if (DeviceModel.IsParameterAttached<IAmplitudeParameter>())
            {
                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IAmplitudeParameter>()));
            }

            if (DeviceModel.IsParameterAttached<IAmplitudeOffsetParameter>())
            {
                AddComponent(
                    new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<IAmplitudeOffsetParameter>()));
            }

            // Registers MdcUnitParameter_ValueChanged for later changes. It then sets the unit
            // once right away, so the rows show the current unit before any change event arrives.
            if (MdcUnitParameterIsAssigned)
            {
                _mdcUnitParameter = AddToObservedParameters<IMdcUnitCodeParameter>(
                    DeviceModel.GetParameter<IMdcUnitCodeParameter>(), 
                    MdcUnitParameter_ValueChanged);

                UpdateUnitOnMdcValueVms(_mdcUnitParameter.ActualUnit);
            }
        }
        
        /// <summary>
        /// Assigns the same unit to every process-value row that was created. Rows whose parameter
        /// is not attached are null and are skipped.
        /// </summary>
        private void UpdateUnitOnMdcValueVms(Unit unit)
        {
            if (_processedProcessValueVm != null)
            {
                _processedProcessValueVm.Unit = unit;
            }

            if (_minProcessValueVm != null)
            {
                _minProcessValueVm.Unit = unit;
            }

            if (_maxProcessValueVm != null)
            {
                _maxProcessValueVm.Unit = unit;
            }

            if (_peakPeakProcessValueVm != null)
            {
                _peakPeakProcessValueVm.Unit = unit;
            }

            if (_sampleAndHoldProcessValueVm != null)
            {
                _sampleAndHoldProcessValueVm.Unit = unit;
            }

            if (_sampleAndHoldDeltaProcessValueVm != null)
            {
                _sampleAndHoldDeltaProcessValueVm.Unit = unit;
            }
        }

        /// <summary>
        /// Ignores the event arguments and re-reads ActualUnit from the stored parameter. It
        /// depends on _mdcUnitParameter having been set in InitializeDeviceGroupComponents.
        /// </summary>
        private void MdcUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnMdcValueVms(_mdcUnitParameter.ActualUnit);
        }

        /// <summary>
        /// Only descriptions implementing IMdcStateDescriptionFromParameter receive the device
        /// model; other descriptions are left as they are.
        /// </summary>
        private void AssignDeviceModelOnMdcStateDescriptions()
        {
            foreach (var mdcStateDescription in _mdcStateDescriptions.EnumerateDescriptions().OfType<IMdcStateDescriptionFromParameter>())
            {
                mdcStateDescription.AssignDeviceModel(DeviceModel);
            }
        }
    }
}
