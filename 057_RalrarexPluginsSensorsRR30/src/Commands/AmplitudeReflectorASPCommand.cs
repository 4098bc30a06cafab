using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Commands;

/// <summary>
/// Loads the "Amplitude reflector" application specific profile. The system command values are chosen here: the
/// profiles take the vendor-specific values from 160 on, in the order the predefined profiles group
/// lists them.
/// </summary>
public class AmplitudeReflectorASPCommand : CommandDecoratorBase, IAmplitudeReflectorASPCommand
{
    public AmplitudeReflectorASPCommand(IDeviceCommand command) : base(command)
    {
    }

    public static IDeviceCommandBuilder GetBuilder()
    {
        return new DeviceCommandBuilder<AmplitudeReflectorASPCommand>()
            .WithTitle("Amplitude reflector")
            .WithValue(161)
            .WithVariableId("V_SystemCommand");
    }
}
