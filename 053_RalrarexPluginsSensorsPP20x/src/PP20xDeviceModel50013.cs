/*
 * Device model for the PP20x variant with device ID 50013. It extends the base class's parameter
 * and signal definitions with a second switching signal channel (two set points, switch mode and
 * analog output level), a process temperature offset, a pressure offset, and state signals for
 * both channels. DefineSignals looks up IDisplayControlValueParameter, so that parameter must
 * already be attached by the time signals are defined. Both state signals pick their process data
 * variable according to the current state of that parameter.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.Utils;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.PP20x
{
    [UsedImplicitly]
    public sealed class PP20xDeviceModel50013 : PP20xDeviceModelBase
    {
        #region  Construction and Destruction 

        public PP20xDeviceModel50013(IIoLinkSensor sensor, IVariableSyncManager variableSyncManager,
            IDeviceCommandFactory deviceCommandFactory, IBuilderContainer builderContainer)
            : base(sensor, variableSyncManager,
                deviceCommandFactory, builderContainer)
        {
        }

        #endregion

        #region  public members 

        protected override void DefineParameters()
        {
            // The base definitions are attached first, and the attachments below are added on top
            // of them.
            base.DefineParameters();

            // Limits are the int range divided by ten as floats: int.MinValue / 10f is
            // -214748364.8, and int.MaxValue / 10f is about 214748364.7 after float rounding. The
            // unit and the factor both come from the temperature descriptor parameter.
            AttachParameter<ProcessTemperatureOffsetParameter>()
                .WithMinLimit(int.MinValue / 10f)
                .WithMaxLimit(int.MaxValue / 10f)
                .WithUnitProvidingParameter<ProcessValueTemperatureDescriptorParameter>()
                .WithFactorProvidingParameter<ProcessValueTemperatureDescriptorParameter>();

            // Both set points are scaled by a fixed factor of 0.1, shown with two decimals and
            // bound to the same variable ID. Their unit follows the temperature descriptor, but
            // they have no factor-providing parameter.
            AttachParameter<Ssc2SetPoint1Parameter>()
                .WithNumberFormat(NumberFormat.Decimal2)
                .WithFactor(0.1)
                .WithVariableId("V_SSC2_Param")
                .WithUnitProvidingParameter<ProcessValueTemperatureDescriptorParameter>();

            AttachParameter<Ssc2SetPoint2Parameter>()
                .WithNumberFormat(NumberFormat.Decimal2)
                .WithFactor(0.1)
                .WithVariableId("V_SSC2_Param")
                .WithUnitProvidingParameter<ProcessValueTemperatureDescriptorParameter>();

            // Registers raw value 3 as the window-mode state of the SSC 2 switch mode.
            AttachParameter<Ssc2SwitchModeParameter>()
                .WithState(3L, Ssc2SwitchModeParameter.States.Ssc2WindowMode);

            AttachParameter<Ssc2AnalogOutputParameter>()
                .WithTitle("Level on state signal")
                .WithUnit(Unit.PercentageWithoutDecimals);

            // Unlike the temperature offset, these limits are the full, undivided int range. This
            // offset uses its own variable ID and takes its unit and factor from the pressure
            // descriptor.
            AttachParameter<PressureOffsetParameter>()
                .WithVariableId("V_ProcessValueOffset")
                .WithMinLimit(int.MinValue)
                .WithMaxLimit(int.MaxValue)
                .WithUnitProvidingParameter<ProcessValuePressureDescriptorParameter>()
                .WithFactorProvidingParameter<ProcessValuePressureDescriptorParameter>();

        }

        protected override void DefineSignals()
        {
            base.DefineSignals();

            // Each description ties one display control value state to one process data variable.
            // Which variable feeds the signal depends on the parameter's current state, and the
            // trailing null is passed for the last argument. The variable IDs here end in
            // SubIndex5.
            AttachSignal<Ssc2StateSignal>()
                .WithMultipleSources(GetParameter<IDisplayControlValueParameter>(),
                    new[]
                    {
                        new NumericSignalDescription(DisplayControlValueParameter.States.SwitchingDifferenceUnscaled,
                            "SSC 1", "P_PdInPressurePa0_SubIndex5", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.PersistenceUnscaled,
                            "SSC 1", "P_PdInPressurePaP1_SubIndex5", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.NeutralZoneUnscaled,
                            "SSC 1", "P_PdInPressurePaP2_SubIndex5", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.HysteresisUnscaled,
                            "SSC 1", "P_PdInPressurePaP3_SubIndex5", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.SwitchPointMinimumUnscaled,
                            "SSC 1", "P_PdInPressurePaP4_SubIndex5", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.SwitchPointMaximumUnscaled,
                            "SSC 1", "P_PdInProcessTemperatureCM1_SubIndex5", 1, 100)
                    }, null);

            // Uses the same six states and numbers as the SSC 2 signal, but its variable IDs end
            // in SubIndex6 instead of SubIndex5.
            AttachSignal<Ssc1StateSignal>()
                .WithMultipleSources(GetParameter<IDisplayControlValueParameter>(),
                    new[]
                    {
                        new NumericSignalDescription(DisplayControlValueParameter.States.SwitchingDifferenceUnscaled,
                            "SSC 1", "P_PdInPressurePa0_SubIndex6", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.PersistenceUnscaled,
                            "SSC 1", "P_PdInPressurePaP1_SubIndex6", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.NeutralZoneUnscaled,
                            "SSC 1", "P_PdInPressurePaP2_SubIndex6", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.HysteresisUnscaled,
                            "SSC 1", "P_PdInPressurePaP3_SubIndex6", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.SwitchPointMinimumUnscaled,
                            "SSC 1", "P_PdInPressurePaP4_SubIndex6", 1, 100),
                        new NumericSignalDescription(DisplayControlValueParameter.States.SwitchPointMaximumUnscaled,
                            "SSC 1", "P_PdInProcessTemperatureCM1_SubIndex6", 1, 100)
                    }, null);
        }

        /// <summary>
        /// Both version properties return fixed values: this model reports IODD 1.0.
        /// </summary>
        public override int IoddMajorVersion
        {
            get
            {
                return 1;
            }
        }

        public override int IoddMinorVersion
        {
            get
            {
                return 0;
            }
        }

        #endregion
    }
}
