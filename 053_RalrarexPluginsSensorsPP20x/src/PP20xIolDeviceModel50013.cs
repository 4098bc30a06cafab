/*
 * Configures IO-Link PP20x variant 50013 on top of PP20xIolDeviceModelBase. Both hooks run the
 * inherited attachment first, then add a temperature offset, two SSC2 set points, the SSC2 switch
 * mode and analog output, a pressure offset, and two switching-state signals. The set points and
 * the temperature offset take their unit from ProcessValueTemperatureDescriptorParameter, and the
 * pressure offset takes its unit from ProcessValuePressureDescriptorParameter. Each state signal
 * picks its source among six process-data variables keyed by the states of
 * IDisplayControlValueParameter, which it reads when AttachSignals runs.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Pressure;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.SignalDescription;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    public sealed class PP20xIolDeviceModel50013 : PP20xIolDeviceModelBase
    {
        public PP20xIolDeviceModel50013(
            ISensor sensor,
            IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory,
            IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }

        /// <summary>
        /// Extends the inherited parameter set with six more parameter types. Each builder chain
        /// configures some mix of limits, scaling, number format, backing variable and unit source
        /// for one type.
        /// </summary>
        protected override void AttachParameters()
        {
            // Runs first so the inherited parameters are attached before the additions. Without it
            // the model would hold only the six parameters attached here.
            base.AttachParameters();

            // The limits are the signed 32-bit range scaled by 0.1: -2147483648 * 0.1 gives
            // -214748364.8 and 2147483647 * 0.1 gives 214748364.7. Both are computed as double
            // because 0.1 is a double. The unit and the factor both come from the temperature
            // descriptor.
            AttachParameter<ProcessTemperatureOffsetParameter>()
                .WithMinLimit(-2147483648 * 0.1)
                .WithMaxLimit(2147483647 * 0.1)
                .WithUnitProvidingParameter<ProcessValueTemperatureDescriptorParameter>()
                .WithFactorProvidingParameter<ProcessValueTemperatureDescriptorParameter>();

            // Set point 1 is shown as an integer and scaled by a fixed factor of 0.1 rather than
            // by a providing parameter. It is bound to variable V_SSC2_Param, and only its unit
            // follows the temperature descriptor.
            AttachParameter<Ssc2SetPoint1Parameter>()
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(0.1d)
                .WithVariableId("V_SSC2_Param")
                .WithUnitProvidingParameter<ProcessValueTemperatureDescriptorParameter>();

            // Set point 2 repeats set point 1's settings, including the same variable id
            // V_SSC2_Param, so the two differ only in parameter type.
            AttachParameter<Ssc2SetPoint2Parameter>()
                .WithNumberFormat(NumberFormat.Integer)
                .WithFactor(0.1d)
                .WithVariableId("V_SSC2_Param")
                .WithUnitProvidingParameter<ProcessValueTemperatureDescriptorParameter>();

            // Marks state 3 of the SSC2 switch mode as Disabled, using the state enum from
            // SscSwitchModeParameterBase. No other state is set here.
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithState(3, SscSwitchModeParameterBase.States.Disabled);

            // Gives the SSC2 analog output a fixed title and no unit, instead of a unit-providing
            // parameter.
            AttachParameter<Ssc2AnalogOutputParameter>()
                .WithTitle("Level on state signal")
                .WithUnit(Unit.None);

            // Unlike the temperature offset, these limits are the raw signed 32-bit bounds with no
            // 0.1 factor. Scaling and unit come from the pressure descriptor, and the value is
            // bound to variable V_ProcessValueOffset.
            AttachParameter<PressureOffsetParameter>()
                .WithVariableId("V_ProcessValueOffset")
                .WithMinLimit(-2147483648)
                .WithMaxLimit(2147483647)
                .WithUnitProvidingParameter<ProcessValuePressureDescriptorParameter>()
                .WithFactorProvidingParameter<ProcessValuePressureDescriptorParameter>();
        }

        /// <summary>
        /// Adds two switching-state signals after the inherited ones. Each signal reads one of six
        /// sub-index variables, chosen by the display control value.
        /// </summary>
        protected override void AttachSignals()
        {
            // Attaches the inherited signals first, matching the order used in AttachParameters.
            base.AttachSignals();

            // SSC2 state: each description pairs a display control state (pressure P0 to P4, or
            // process temperature) with a variable ending in SubIndex5. Each also sets factor 1,
            // unit Bar, integer format, title source StateFlag and the trailing values 100 and 0.
            // This class attaches no IDisplayControlValueParameter itself, so the lookup depends
            // on the inherited attachment.
            AttachSignal<Ssc2StateSignal>()
                .WithMultipleSources(
                    GetParameter<IDisplayControlValueParameter>(),
                    new List<IDeviceSignalDescription>
                    {
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP0,
                            TitleSource.StateFlag,
                            "P_PdInPressurePa0_SubIndex5",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP1,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP1_SubIndex5",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP2,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP2_SubIndex5",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP3,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP3_SubIndex5",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP4,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP4_SubIndex5",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.ProcessTemperature,
                            TitleSource.StateFlag,
                            "P_PdInProcessTemperatureCM1_SubIndex5",
                            1.0d,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                    },
                    null);

            // SSC1 state mirrors the SSC2 signal entry for entry, with the same states and
            // settings, but reads the SubIndex6 variables. Changing one list without the other
            // makes the two channels select their sources differently.
            AttachSignal<Ssc1StateSignal>()
                .WithMultipleSources(
                    GetParameter<IDisplayControlValueParameter>(),
                    new List<IDeviceSignalDescription>
                    {
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP0,
                            TitleSource.StateFlag,
                            "P_PdInPressurePa0_SubIndex6",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP1,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP1_SubIndex6",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP2,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP2_SubIndex6",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP3,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP3_SubIndex6",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.PressureP4,
                            TitleSource.StateFlag,
                            "P_PdInPressurePaP4_SubIndex6",
                            1,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                        new NumericSignalDescription(
                            DisplayControlValueParameter.States.ProcessTemperature,
                            TitleSource.StateFlag,
                            "P_PdInProcessTemperatureCM1_SubIndex6",
                            1.0d,
                            Unit.Bar,
                            NumberFormat.Integer,
                            null,
                            100,
                            0),
                    },
                    null);
        }
    }
}
