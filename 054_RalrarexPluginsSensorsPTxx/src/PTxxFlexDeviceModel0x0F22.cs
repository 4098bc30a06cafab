/*
 * Device model for the 0x0F22 flex PTxx variant. On top of the flex base it attaches connection
 * type, RTD type, long tag, description, message, output damping and sensor type parameters, and
 * it builds a calibration collection of six float parameters for three points. One constructor
 * passes a factory reset strategy factory to the flex base and the other does not. The model
 * reports false for DeviceDoesTemperatureParameterConversion, unlike the base default.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PTxx.Parameters;

namespace Ralrarex.Plugins.Sensors.PTxx
{
    public class PTxxFlexDeviceModel0x0F22 : PTxxFlexDeviceModelBase
    {
        /// <summary>
        /// Member names are generic and the readable labels sit in the Description attributes.
        /// Values run 0 to 5 and then jump to 255 for the user-specified entry, so the values are
        /// not contiguous.
        /// </summary>
        private enum SensorTypeStates
        {
            [Description("Pt (a=3850), -200...300°C")]
            State0 = 0,

            [Description("Pt (a=3902), -150...300°C")]
            State1 = 1,

            [Description("Pt (a=3916), -200...300°C")]
            State2 = 2,

            [Description("NI (a=1618), -60...250°C")]
            State3 = 3,

            [Description("CU (a=1428), -50...200°C")]
            State4 = 4,

            [Description("Pt (a=3920), -200...300°C")]
            State5 = 5,

            [Description("User specified")]
            State6 = 255
        }

        /// <summary>
        /// Values start at 0 while member names start at State1, so State1 ("2-wire") has value 0
        /// and State3 ("4-wire") has value 2.
        /// </summary>
        public enum ConnectionType
        {
            [Description("2-wire")]
            State1 = 0,

            [Description("3-wire")]
            State2 = 1,

            [Description("4-wire")]
            State3 = 2,
        }


        public PTxxFlexDeviceModel0x0F22(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
            IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory,
            IFlexFactoryResetStrategyFactory factoryResetStrategyFactory)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory, factoryResetStrategyFactory)
        {
        }
        public PTxxFlexDeviceModel0x0F22(ISensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer,
            IFlexParameterValueChangeHandlerFactory flexParameterValueChangeHandlerFactory)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer, flexParameterValueChangeHandlerFactory)
        {
        }


        /// <summary>
        /// Overrides the base default of true.
        /// </summary>
        public override bool DeviceDoesTemperatureParameterConversion => false;

        protected override void AttachParameters()
        {
            // Parameters from the flex base are attached first, before the ones added here.
            base.AttachParameters();

            AttachParameter<ConnectionTypeParameter>()
                .WithStates<ConnectionType>();

            AttachParameter<RtdTypeLongParameter>();

            // The application tag parameter is reused, with both its variable id and title set to
            // "Long Tag".
            AttachParameter<ApplicationTagParameter>()
                .WithVariableId("Long Tag")
                .WithTitle("Long Tag");

            AttachParameter<DescriptionParameter>();
            AttachParameter<MessageParameter>();

            // Output damping is bound to variable "Output Damping" at sub-index 0 with a factor of
            // 1.
            AttachParameter<OutputDampingParameter>()
                .WithVariableId("Output Damping")
                .WithSubIndex(0)
                .WithFactor(1);

            // Uses the private SensorTypeStates enum above, including its 255 user-specified
            // entry.
            AttachParameter<SensorTypeParameter>()
                .WithStates<SensorTypeStates>();
        }

        protected override void AttachParameterCollections()
        {
            // Pairs a measured value with a calibration value for each of three points, all on
            // sub-index 0. Each entry is created through CreateCalibrationFloatParameter, so each
            // is in Celsius with one decimal and is also added to the model before the collection
            // is assigned.
            CalibrationParameters = new ParameterCollection(new[]
            {
                CreateCalibrationFloatParameter("Point1 Measured Value", 0),
                CreateCalibrationFloatParameter("Point1 Calibration Value", 0),
                CreateCalibrationFloatParameter("Point2 Measured Value", 0),
                CreateCalibrationFloatParameter("Point2 Calibration Value", 0),
                CreateCalibrationFloatParameter("Point3 Measured Value", 0),
                CreateCalibrationFloatParameter("Point3 Calibration Value", 0),
            });
        }
    }
}
