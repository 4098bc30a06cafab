/*
 * Defines the shared device model for conductivity sensors on top of DeviceModelBase. It fills the
 * base class's Attach hooks with unit descriptors, measurement and medium settings, locks, a
 * factory reset command and an IODD version validator. It builds a media calibration collection of
 * six float parameters, all read from the same variable at different subindices. It exposes
 * virtual y-axis ranges for charts, and offers static helpers that describe each process signal
 * twice: once as a Celsius signal and once as a Fahrenheit signal.
 */
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Validators;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

using static Ralrarex.Plugins.Sensors.Conductivity.Parameters.ForceSelectionRangeParameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;

namespace Ralrarex.Plugins.Sensors.Conductivity
{
    /// <summary>
    /// 	Descibes common functionality for conductivity sensor
    /// </summary>
    public abstract class ConductivityDeviceModelBase : DeviceModelBase
    {
        /// <summary>
        /// 	Unit for Celsius
        /// </summary>
        public const Unit CelsiusUnit = Unit.Celsius;

        /// <summary>
        /// 	Unit for Fahrenheit
        /// </summary>
        public const Unit FahrenheitUnit = Unit.Fahrenheit;

        /// <summary>
        /// Prefixes for process data signal ids; the helpers below append the subindex as text, so
        /// subIndex 3 gives "PI_ProcessDataIn_Celsius_SubIndex3" and
        /// "PI_ProcessDataIn_Fahrenheit_SubIndex3".
        /// </summary>
        protected const string SignalIdCelsius = "PI_ProcessDataIn_Celsius_SubIndex";
        protected const string SignalIdFahrenheit = "PI_ProcessDataIn_Fahrenheit_SubIndex";

        /// <inheritdoc />
        protected ConductivityDeviceModelBase(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer) : base(
            sensor,
            variableSyncManager,
            deviceCommandFactory,
            builderContainer)
        {
        }

        #region Map Properties

        /// <summary>
        /// 	Minimum value on y-axis
        /// </summary>
        public virtual double YRangeMinConcentration => 0;

        /// <summary>
        /// 	Maximum value on y-axis
        /// </summary>
        public virtual double YRangeMaxConcentration => 100;

        /// <summary>
        /// 	Minimum value on y-axis
        /// </summary>
        public virtual double YRangeMinConductivity => 0;

        /// <summary>
        /// 	Maximum value on y-axis
        /// </summary>
        public virtual double YRangeMaxConductivity => 500;

        /// <summary>
        /// 	Minimum value on y-axis
        /// </summary>
        public virtual double YRangeMinCelsius => 0;

        /// <summary>
        /// 	Maximum value on y-axis
        /// </summary>
        public virtual double YRangeMaxCelsius => 150;

        /// <summary>
        /// 	Minimum value on y-axis
        /// </summary>
        public virtual double YRangeMinFahrenheit => 32;

        /// <summary>
        /// 	Maximum value on y-axis
        /// </summary>
        public virtual double YRangeMaxFahrenheit => 302;

        #endregion Map Properties

        // Parameter Collections
        public ParameterCollection ConcentrationTable1Parameters
        { get; set; }

        public ParameterCollection ConcentrationTable2Parameters
        { get; set; }

        public ParameterCollection ConcentrationTable3Parameters
        { get; set; }

        public ParameterCollection ConcentrationTable4Parameters
        { get; set; }

        public ParameterCollection ResistanceCalibrationParameters
        { get; set; }

        /// <summary>
        /// Of these collections, this class assigns only MediaCalibrationParameters, in
        /// AttachParameterCollections; its setter is private, while the others are set from outside
        /// through their public or internal setters.
        /// </summary>
        public ParameterCollection MediaCalibrationParameters
        { get; private set; }

        public ParameterCollection Ssc1WindowParameters
        { get; internal set; }

        public ParameterCollection Ssc2WindowParameters
        { get; internal set; }

        /// <inheritdoc />
        protected override void AttachParameters()
        {
            // Runs the base attachments first, so the common parameters exist before the
            // conductivity-specific ones are added.
            base.AttachParameters();

            // The temperature unit descriptor is attached before FixedTemperatureParameter and
            // CalibratedTemperatureParameter, which name it as their unit-providing parameter.
            AttachParameter<TemperatureUnitDescriptorParameter>();
            AttachParameter<ConcentrationConductivityUnitDescriptorParameter>();
            AttachParameter<DeviceStateParameter>();
            AttachParameter<DetailedDeviceStateParameter>();

            AttachParameter<MeasurementModeParameter>();
            AttachParameter<TemperatureUnitParameter>();
            AttachParameter<AdvancedModeParameter>();

            AttachParameter<FixedTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            AttachParameter<Medium1LabelParameter>();
            // Each of the four media has a label plus a start and an end value; only the start and
            // end values get WithMediumRangeSettings.
            AttachParameter<Medium1RangeStartParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium1RangeEndParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium2LabelParameter>();
            AttachParameter<Medium2RangeStartParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium2RangeEndParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium3LabelParameter>();
            AttachParameter<Medium3RangeStartParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium3RangeEndParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium4LabelParameter>();
            AttachParameter<Medium4RangeStartParameter>()
                .WithMediumRangeSettings();
            AttachParameter<Medium4RangeEndParameter>()
                .WithMediumRangeSettings();

            // Calibrated temperature takes its unit from the descriptor in the same way as the
            // fixed temperature; calibrated conductivity is attached without a unit provider.
            AttachParameter<CalibratedTemperatureParameter>()
                .WithUnitProvidingParameter<TemperatureUnitDescriptorParameter>();
            AttachParameter<CalibratedConductivityParameter>();

            AttachParameter<LocalParametrizationAccessLockParameter>();
            AttachParameter<LocalUserInterfaceLockParameter>();
        }

        /// <inheritdoc />
        protected override void AttachParameterCollections()
        {
            // AddMediaCalibrationParameters looks up ITemperatureUnitDescriptorParameter with
            // GetParameter, so this collection relies on that descriptor being attached by
            // AttachParameters.
            MediaCalibrationParameters = new ParameterCollection(AddMediaCalibrationParameters());
        }

        /// <inheritdoc/>
        protected override void AttachCommands()
        {
            // Keeps the base commands and adds the factory reset command alongside them.
            base.AttachCommands();
            AttachCommand<FactoryResetCommand>();
        }

        /// <inheritdoc/>
        protected override void AttachValidators()
        {
            // Registers an IODD validator built with version 1.1.0 through AttachValidator.
            base.AttachValidator(
                new IoddValidator(
                    major: 1,
                    minor: 1,
                    patch: 0));
        }

        /// <summary>
        /// 	Useful when you have two same Parameters (with Ms-name and SSC-name)
        /// 	and need to have one depending on another
        /// </summary>
        /// <param name="state">Depending state</param>
        /// <returns>VisibilityCondition</returns>
        internal IVisibilityCondition GetRangeVisCondition(States state)
        {
            // Builds a condition tied to the force-selection-range parameter and the given state,
            // so a parameter can be shown according to which range is selected.
            return new StateVisibilityCondition(
                GetParameter<IForceSelectionRangeParameter>(),
                state);
        }

        /// <summary>
        /// Creates a FloatParameter for the given variable and subindex, sets its format, unit,
        /// factor and title, and returns the result of AddItem so the caller gets the registered
        /// instance. The factor defaults to 1 and the title to null.
        /// </summary>
        internal FloatParameter AddFloatParameter(
            string variableId,
            int subIndex,
            NumberFormat numberFormat,
            Unit unit,
            double factor = 1,
            string title = null)
        {
            var floatParameter = new FloatParameter(
                variableId,
                subIndex)
            {
                NumberFormat = numberFormat,
                Unit = unit,
                Factor = factor
            };

            floatParameter.Title = title;

            return AddItem(floatParameter);
        }

        /// <summary>
        /// Same steps as AddFloatParameter, but produces a LongParameter.
        /// </summary>
        internal LongParameter AddLongParameter(
            string variableId,
            int subIndex,
            NumberFormat numberFormat,
            Unit unit,
            double factor = 1,
            string title = null)
        {
            var longParameter = new LongParameter(
                variableId,
                subIndex)
            {
                NumberFormat = numberFormat,
                Unit = unit,
                Factor = factor
            };

            longParameter.Title = title;

            return AddItem(longParameter);
        }

        private IEnumerable<IDeviceParameter> AddMediaCalibrationParameters()
        {
            // The order interleaves conductivity subindices 3 to 5 with temperature subindices 6
            // to 8, so the collection holds the pairs (3,6), (4,7) and (5,8) next to each other.
            int[] subIndeces =
            {
                3,
                6,
                4,
                7,
                5,
                8
            };

            // Subindices below 6 become conductivity parameters and the rest become temperature
            // parameters; for example 4 gives conductivity and 7 gives temperature. If the
            // subindices change, the threshold must change with them. ToArray runs the Select once
            // here, so AddItem is called once per subindex instead of on every enumeration of a
            // lazy sequence.
            return subIndeces
                .Select<int, IDeviceParameter>(
                    i => i < 6
                        ? AddMediaCalibrationConductivityParameter(i)
                        : AddMediaCalibrationTemperatureParameter(i))
                .ToArray();
        }

        private IDeviceParameter AddMediaCalibrationConductivityParameter(int subIndex)
        {
            // Uses the shared helper with a fixed µS/cm unit, five decimals and factor 1000, and
            // no title.
            var floatParameter = AddFloatParameter(
                "V_Adjustment_parameter",
                subIndex,
                NumberFormat.FiveDecimal,
                Unit.MicroSiemensPerCentimeter,
                1000);

            // Accepted values are 0 to 2000, in the parameter's µS/cm unit.
            floatParameter.Limiter = new NumericLimiter(0, 2000);
            return floatParameter;
        }

        private IDeviceParameter AddMediaCalibrationTemperatureParameter(int subIndex)
        {
            // Built directly instead of through AddFloatParameter, because the unit comes from the
            // temperature unit descriptor rather than a fixed Unit. No Factor or Title is set
            // here.
            var floatParameter = AddItem(
                new FloatParameter(
                    "V_Adjustment_parameter",
                    subIndex)
                {
                    NumberFormat = NumberFormat.FourDecimal,
                    UnitProvidingParameter = GetParameter<ITemperatureUnitDescriptorParameter>()
                });

            // The limit is 0 to 150 in Celsius and the same span in Fahrenheit, 32 to 302; it
            // follows the unit the descriptor reports.
            floatParameter.Limiter = new NumericLimiter(0, 150);
            // The first limiter assumes Celsius until a UnitChanged event arrives. After that, any
            // unit other than Fahrenheit switches back to the Celsius limits.
            floatParameter.UnitChanged += (_, e) => floatParameter.Limiter =
                e.Unit == Unit.Fahrenheit ? new NumericLimiter(32, 302) : new NumericLimiter(0, 150);
            return floatParameter;
        }

        /// <summary>
        /// Returns exactly two descriptions with the same name and factor: the first for Celsius,
        /// with id SignalIdCelsius plus the subindex, and the second for Fahrenheit, with id
        /// SignalIdFahrenheit plus the subindex. All other arguments are fixed: Unit.None, one
        /// decimal, null, 100 and 0.
        /// </summary>
        protected static List<NumericSignalDescription> GetNumericSignalDescriptions(string name, int subIndex,
            double factor = 1)
        {
            return new List<NumericSignalDescription>
                   {
                       new(
                           Unit.Celsius,
                           name,
                           SignalIdCelsius + subIndex,
                           factor,
                           Unit.None,
                           NumberFormat.OneDecimal,
                           null,
                           100,
                           0d),
                       new(
                           Unit.Fahrenheit,
                           name,
                           SignalIdFahrenheit + subIndex,
                           factor,
                           Unit.None,
                           NumberFormat.OneDecimal,
                           null,
                           100,
                           0d)
                   };
        }

        /// <summary>
        /// Like GetNumericSignalDescriptions, but builds state signal descriptions: one Celsius and
        /// one Fahrenheit entry with the same name, each with the subindex appended to its id and
        /// 100 as the last argument.
        /// </summary>
        protected static List<StateSignalDescription> GetStateSignalDescriptions(string name, int subIndex)
        {
            return new List<StateSignalDescription>
                   {
                       new(
                           Unit.Celsius,
                           name,
                           SignalIdCelsius + subIndex,
                           100),
                       new(
                           Unit.Fahrenheit,
                           name,
                           SignalIdFahrenheit + subIndex,
                           100)
                   };
        }
    }
}
