/*
 * Registers the set-point-2 teach commands and the set point 2, switch mode and hysteresis
 * alignment parameters for channels 1 and 2 on the device model. AttachCommands links each teach
 * command to the parameters it is declared dependent on, and always names the Ssc1 and Ssc2
 * variants of a parameter together. AttachParameters maps each channel's parameters onto device
 * variables and subindices. Channel 2 mirrors channel 1 throughout, except where both share one
 * variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Dynamic.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static2Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OTxxx.DeviceModelAdditions;

public class SscXSetPoint2Addition : DeviceModelAdditionBase
{
    /// <summary>
    /// Every dependency comes as an Ssc1/Ssc2 pair, so a command is linked to the same parameter on
    /// both channels, for example SetPoint2 on Ssc1 and on Ssc2.
    /// </summary>
    public override void AttachCommands()
    {
        DeviceModel.AttachCommand<StaticTeachSetPoint2Command>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>();

        // Both two-point teach commands for set point 1 (Tp1 here, Tp2 next) depend on set point 1
        // and on the teach point offset of each channel.
        DeviceModel.AttachCommand<TeachSp1Tp1Command>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc2SetPoint1Parameter>()
            .WithDependentParameter<Ssc1TeachPointOffsetParameter>()
            .WithDependentParameter<Ssc2TeachPointOffsetParameter>();

        DeviceModel.AttachCommand<TeachSp1Tp2Command>()
            .WithDependentParameter<Ssc1SetPoint1Parameter>()
            .WithDependentParameter<Ssc2SetPoint1Parameter>()
            .WithDependentParameter<Ssc1TeachPointOffsetParameter>()
            .WithDependentParameter<Ssc2TeachPointOffsetParameter>();

        // The set point 2 variants mirror the two commands above, with SetPoint2 in place of
        // SetPoint1 and the same offset parameters.
        DeviceModel.AttachCommand<TeachSp2Tp1Command>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>()
            .WithDependentParameter<Ssc1TeachPointOffsetParameter>()
            .WithDependentParameter<Ssc2TeachPointOffsetParameter>();

        DeviceModel.AttachCommand<TeachSp2Tp2Command>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>()
            .WithDependentParameter<Ssc1TeachPointOffsetParameter>()
            .WithDependentParameter<Ssc2TeachPointOffsetParameter>();

        // The dynamic-teach start command gets no dependent parameters, while the stop command
        // below lists SetPoint2 for both channels.
        DeviceModel.AttachCommand<DynamicTeachSp2StartCommand>();

        DeviceModel.AttachCommand<DynamicTeachSp2StopCommand>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>();

        // ApplyTeach depends only on set point 2, the same pair used by the static and dynamic SP2
        // commands.
        DeviceModel.AttachCommand<ApplyTeachCommand>()
            .WithDependentParameter<Ssc1SetPoint2Parameter>()
            .WithDependentParameter<Ssc2SetPoint2Parameter>();
    }
    public override void AttachParameters()
    {
        // Set point 2 of channel 1 is read from subindex 2 of V_SSP_SSC01_Param and has no unit.
        DeviceModel.AttachParameter<Ssc1SetPoint2Parameter>()
            .WithVariableId("V_SSP_SSC01_Param")
            .WithSubIndex(2)
            .WithUnit(Unit.None);

        // At subindex 2 of the channel config, raw value 2 maps to WidthTeaching and raw value 3
        // maps to PointTeaching. No other raw values are mapped here.
        DeviceModel.AttachParameter<Ssc1SwitchModeParameter>()
            .WithVariableId("V_SSP_SSC01_Config")
            .WithSubIndex(2)
            .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.WidthTeaching))
            .WithState(new DeviceState(3, SscSwitchModeParameterBase.States.PointTeaching));

        // Both channels' hysteresis alignment modes live in V_SSC_HysteresisSettings and differ
        // only by subindex: 5 for channel 1 and 15 for channel 2.
        DeviceModel.AttachParameter<Ssc1HysteresisAlignmentModeParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(5);

        // Channel 2 repeats the channel 1 layout on the SSC02 variables.
        DeviceModel.AttachParameter<Ssc2SetPoint2Parameter>()
            .WithVariableId("V_SSP_SSC02_Param")
            .WithSubIndex(2)
            .WithUnit(Unit.None);

        DeviceModel.AttachParameter<Ssc2SwitchModeParameter>()
            .WithVariableId("V_SSP_SSC02_Config")
            .WithSubIndex(2)
            .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.WidthTeaching))
            .WithState(new DeviceState(3, SscSwitchModeParameterBase.States.PointTeaching));
       
        DeviceModel.AttachParameter<Ssc2HysteresisAlignmentModeParameter>()
            .WithVariableId("V_SSC_HysteresisSettings")
            .WithSubIndex(15);
    }
}
